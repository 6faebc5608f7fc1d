/*
 * Adds chemicals to the selected chemical list from one of several input sources, and closes
 * documents one at a time or all but one. AddChemicalsToSelectedList runs the async search or load
 * that matches the input method and passes any non-null result to the client's AddToCategoryAsync.
 * A file load's result list is deleted after its chemicals are copied. CloseDocument calls
 * CloseDocumentAsync for each open document in turn, then resets the tree selection.
 * CloseDocumentAsync offers a save through SaveDocumentIfChangedAsync, and a null answer from it
 * cancels that close.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.DataStructures;
using Toolbox.General.Substance.QA;
using Toolbox.Infrastructure;
using Toolbox.Infrastructure.MenuContexts;
using Toolbox.Infrastructure.Views;
using Toolbox.Modules.Input.Declarations;
using RENDALOR.UI.WPF.Tools.Dialogs;

namespace Toolbox.Modules.Input
{
    public partial class InputModuleController : ICurrentUIStateService,
        IInputModuleController,
        IMenuItemsProvider<DM_DepictionCellContext>
    {
        /// <summary>Adds or appends chemicals to the selected chemical list</summary>
        /// <param name="method">Specification of the input method.</param>
        public async void AddChemicalsToSelectedList(InputMethod method)
        {
            var targetChemList = DocumentTree.SelectedChemicalList;
            // With no list selected, nothing is searched or added.
            if (targetChemList == null)
                return;
            var doc = targetChemList.Document;
            #region Get new chemicals to be added

            UISearchResult searchResult = null;
            // Only the File case sets this. Its result list is just a carrier: once its chemicals
            // are in the target list, it is deleted.
            bool isTempList = false;
            // A method value with no matching case leaves searchResult null, and so does any
            // search that returns null, so nothing is added.
            switch (method)
            {
                case InputMethod.Name:
                    searchResult = await ExecuteNameSearchAsync();
                    break;
                case InputMethod.SMILES:
                    searchResult = await SearchBySmilesAsync(doc);
                    break;
                case InputMethod.SMARTS:
                    searchResult = await SearchBySmartsAsync(doc);
                    break;
                case InputMethod.Substance:
                    searchResult = await DefineSubstanceAsync(DefineSubstanceMode.Extend, doc);
                    break;
                case InputMethod.Database:
                    searchResult = await UISearchSubstanceAsync(doc, SubstanceSourceType.Database);
                    break;
                case InputMethod.Inventory:
                    searchResult = await UISearchSubstanceAsync(doc, SubstanceSourceType.Inventory);
                    break;
                case InputMethod.MetaboliteDatabase:
                    searchResult = await UISearchSubstanceAsync(doc, SubstanceSourceType.MetaboliteDatabase);
                    break;
                case InputMethod.File:
                    searchResult = await OpenFileAsync(new OpenFileParams()
                                        {LoadOnlySelectedChems = true, NotifyOnSuccess = false});
                    isTempList = true;
                    break;
                case InputMethod.CAS:
                   searchResult = await ExecuteCasSearchAsync();
                   break;
            }

            #endregion
            //add chemicals to the list, which is maintained by the content provider
            if (searchResult != null)
            {
                await ClientService.Client.AddToCategoryAsync(targetChemList, searchResult);
                //after the search results have been added, the temporary list can be deleted
                if (isTempList)
                {
                    DeleteList(searchResult.ChemList);
                    // Selects the target list again once the temporary list has been removed.
                    DocumentTree.SelectedChemicalList = targetChemList;
                }
            }
        }

        public async Task CloseDocument(IDocument exceptThis)
        {
            // ToList takes a snapshot, so the loop does not walk the same Documents collection
            // that each close changes.
            var collection = ClientService.Client.Documents.ToList();
            try
            {
                TaskbarToplevelProgress = true;
                foreach (var document in collection)
                {
                    if (document == exceptThis)
                        continue;
                    // Documents are closed one after another, so their save prompts appear in
                    // turn. A busy or cancelled document stays open and the loop moves on.
                    await CloseDocumentAsync(document);
                }
            }
            finally
            {
                TaskbarToplevelProgress = false;
                // Runs after every pass, even one that throws, together with switching the taskbar
                // progress off.
                closeAllDialogButtons = DialogButtons.OK;
            }
            DocumentTree.SelectedChemicalList = null;
            // If exceptThis is null, every document was closed, and the selection ends up empty.
            DocumentTree.SelectedDocument = exceptThis;
        }

        public async Task CloseDocumentAsync(IDocument document = null)
        {
            document = document ?? DocumentTree.SelectedDocument;
            // A document with a running task is left open and gets no prompt.
            if (document == null || document.IsTaskRunning)
                return;
            bool? accept;
            try
            {
                isClosingDocument = true;
                accept = await SaveDocumentIfChangedAsync(document);
                // A null answer aborts the close. The finally block still clears
                // isClosingDocument.
                if (accept == null)
                    return;
            }
            finally
            {
                isClosingDocument = false;
            }
            await ClientService.Client.CloseDocumentAsync(document);
            // After the last document closes, both selections are cleared so that neither points
            // at a closed document.
            if (ClientService.Client.Documents.Count == 0)
            {
                DocumentTree.SelectedChemicalList = null;
                DocumentTree.SelectedDocument = null;
            }
        }
    }
}
