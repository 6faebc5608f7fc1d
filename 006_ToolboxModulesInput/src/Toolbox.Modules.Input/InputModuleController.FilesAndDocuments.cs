/*
 * Handles the input-module actions that bring chemicals or documents in from files or SMILES text,
 * and that save a changed document. Each method takes its target from
 * DocumentTree.SelectedDocument when none is given. The work itself is passed to
 * ClientService.Client or the session API, and DialogService handles prompts, file pickers and
 * result messages. OpenDocument uses the isOpeningDocument flag so that a call made while another
 * is running returns at once. SaveDocumentIfChangedAsync reads the isClosingAllDocuments,
 * isClosingDocument and saveAllDecision fields, so an earlier Yes-to-all or No-to-all answer can
 * stand in for the prompt.
 */
using RENDALOR.Localization;
using RENDALOR.StructureMap2;
using RENDALOR.Tools.Utilities;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.InputSearch;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.DataStructures;
using Toolbox.Client.Declarations.Remote;
using Toolbox.Docking.Client.Services;
using Toolbox.General;
using Toolbox.General.System;
using Toolbox.Infrastructure;
using Toolbox.Infrastructure.MenuContexts;
using Toolbox.Infrastructure.Views;
using Toolbox.Modules.Input.Declarations;
using Toolbox.Modules.Input.Dialogs.SearchDialogs;
using RENDALOR.UI.WPF.Tools.Dialogs;
using ChemicalList = Toolbox.Client.Declarations.DataStructures.ChemicalList;

namespace Toolbox.Modules.Input
{
    public partial class InputModuleController : ICurrentUIStateService, IInputModuleController, IMenuItemsProvider<DM_DepictionCellContext>
    {
        /// <summary>
        /// Menu entry point that runs with default options and drops the returned result.
        /// </summary>
        private async void OpenFile()
        {
            await OpenFileAsync(new OpenFileParams());
        }

        /// <summary>
        /// Returns null when the user cancels, when there is no result or list, or when the list is
        /// empty. Otherwise every chemical is marked selected, so a file with 3 chemicals yields
        /// indexes 0, 1 and 2.
        /// </summary>
        public async Task<UISearchResult> OpenFileAsync(OpenFileParams opt)
        {
            var document = DocumentTree.SelectedDocument;
            var progressScope = new OpenFileProgressScope();
            progressScope.Progress = ProgressPanel.BeginProgress(Properties.Lang.ResourceManager.Translate("Ribbon.Tab.Input.OpenFile.Progress.Title"), 100);
            OpenFileResult result;
            using (progressScope.Progress)
            {
                result = await ClientService.Client.UIOpenFileAsyncAsync(document, "", progressScope.Progress.CancellationToken, progressScope.ReportProgress, progressScope.Complete, opt.LoadOnlySelectedChems);
                // Cancellation is checked first, so a list that arrives after the user cancelled
                // is still discarded.
                if (progressScope.Progress.CancellationToken.IsCancellationRequested)
                    return null;
                if (result is null)
                    return null;
                if (result.UserCanceled)
                    return null;
                if (result.OpenedList is null)
                    return null;

                // The success message comes before the empty check, so an empty but non-null list
                // can still report a count of zero before null is returned.
                if (opt.NotifyOnSuccess)
                {
                    string notification = Properties.Lang.ResourceManager.Format("MessageBox.Information.OpenFile.NoError", result.OpenedList.Count);
                    DialogService.ShowMessage(notification, Properties.Lang.ResourceManager.Translate("MessageBox.Success.Text"), null, TextAlignment.Center);
                }

                if (!result.OpenedList.Any())
                    return null;
            }

            return new UISearchResult("Select from file", result.OpenedList, Enumerable.Range(0, result.OpenedList.Count).ToList());
        }

        /// <summary>
        /// Returns null if the user dismisses the stereo choice or the selection dialog. Otherwise
        /// it returns the chemical list, the selected indexes and whether stereo was ignored.
        /// </summary>
        private async Task<Tuple<IChemicalList, List<int>, bool>> SearchBySmilesAsync(string smiles, bool displaySelectionDialog = false, bool calledFromSui = false)
        {
            var sessionClient = StructureMapContainer.Container.GetInstance<ISessionApi>();
            string title = string.Format("SMILES: {0}", smiles);
            bool ignoreStereo = true;

            // Only stereo SMILES prompt the user; for any other SMILES, stereo stays ignored.
            if (StructureMapContainer.Container.GetInstance<IToolboxSmilesIntepreter>().IsStereoSmiles(smiles))
            {
                object selectedOption = Properties.Lang.ResourceManager.Translate("StereoIgnore");
                List<string> choices = new List<string>
                {
                    (string)selectedOption,
                    Properties.Lang.ResourceManager.Translate("StereoAccount")
                };
                if (DialogService.SelectOne(Properties.Lang.ResourceManager.Translate("SearchModeSelect"), "SingleSelection_Radio", choices, ref selectedOption))
                {
                    // The ignore option is listed first, so index 0 means stereo is ignored.
                    ignoreStereo = choices.IndexOf((string)selectedOption) == 0;
                }
                else
                {
                    return null;
                }
            }

            var smilesParams = new SessionSmilesSearchParameters(smiles, ignoreStereo,
                DocumentTree.SelectedDocument.Id, title,
                !calledFromSui);
            var data = await sessionClient.ExecuteSessionMethodAsync<SessionSmilesSearchParameters, SessionSmilesSearchResult>(smilesParams);
            IChemicalList chemicalList = new ChemicalList(DocumentTree.SelectedDocument, null, false, data.ChemicalList);
            var selectedIndexes = new List<int>();

            // A single hit is picked without a dialog unless a dialog was requested or
            // SearchSmilesAdded is set; the loop then adds only index 0. When calledFromSui is
            // true and this case does not apply, no dialog is shown and the returned index list is
            // empty.
            if (chemicalList.Count == 1 && !displaySelectionDialog && !data.SearchSmilesAdded)
            {
                for (int id = 0; id < chemicalList.Count; id++)
                    selectedIndexes.Add(id);
            }
            else if (!calledFromSui)
            {
                var dialogQuery = new SelectChemicalsDialog(ClientService, DocumentTree, SettingsService);
                dialogQuery.SearchDialogControl.LoadChemicalList(chemicalList, null, false, data.SearchSmilesAdded);

                if (!await DialogService.ShowDialogAsync(dialogQuery))
                    return null;

                var searchResult = dialogQuery.SearchResult;
                // The dialog's result replaces both the list and the indexes, so the caller gets
                // what the user confirmed.
                chemicalList = searchResult.ChemList;
                selectedIndexes = searchResult.SelectedIndexes;
                dialogQuery = null;
            }

            return new Tuple<IChemicalList, List<int>, bool>(chemicalList, selectedIndexes, ignoreStereo);
        }

        private async void DefineSubstance()
        {
            // With no chemical list selected, the search runs in NewList mode.
            await ClientService.Client.UISubstanceSearchAsync(
                DocumentTree.SelectedDocument,
                (DocumentTree.SelectedChemicalList != null) ? DefineSubstanceMode.Default : DefineSubstanceMode.NewList
            );
        }


        private async void OpenDocument()
        {
            // Stops a second open dialog while one is already in progress; the finally block
            // clears the flag on every exit path.
            if (isOpeningDocument)
                return;
            try
            {
                isOpeningDocument = true;

                string fileName = null;
                if (!DialogService.OpenFile(string.Empty, ".tb4", out fileName, documentFileFilter, null))
                    return;

                if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
                    return;

                using var fileStream = File.OpenRead(fileName);
                using var memoryStream = fileStream.ToMemoryStream();
                // Rewinds the copied stream so the upload reads it from the start.
                memoryStream.Position = 0;

                var result = await ClientService.Client.OpenDocumentAsync(memoryStream, Path.GetFileName(fileName));
                if (result == null)
                    return;

                // Any report lines in Item2 are shown joined by newlines in place of the plain
                // success message.
                if (result.Item2 != null && result.Item2.Count > 0)
                    DialogService.ShowMessage(string.Join(Environment.NewLine, result.Item2), Properties.Lang.ResourceManager.Translate("Message.Report"), null, TextAlignment.Center);
                else
                    DialogService.ShowMessage(Properties.Lang.ResourceManager.Translate("FileOpenSuccess"), Properties.Lang.ResourceManager.Translate("FileOpenTitle"), null, TextAlignment.Center);
            }
            finally
            {
                isOpeningDocument = false;
            }
        }

        /// <summary>
        /// Returns true when there is nothing to save or the save completed, false when the user
        /// declines, and null when the prompt or the save-file dialog is cancelled.
        /// </summary>
        public async Task<bool?> SaveDocumentIfChangedAsync(IDocument document = null)
        {
            if (document == null)
                document = DocumentTree.SelectedDocument;

            if (document == null || document.AppliedActions == DocumentAppliedActions.None)
                return true;

            string title = document.Caption;
            // Long captions are cut to fit the prompt: a 20-character caption becomes its first 17
            // characters plus "...".
            if (title.Length > 17)
                title = title.Substring(0, 17) + "...";

            DialogButtons messageBoxResult = saveAllDecision;
            // Outside a close operation the answer is forced to Yes, so the user goes straight to
            // the save-file dialog.
            if (!isClosingAllDocuments && !isClosingDocument)
                messageBoxResult = DialogButtons.Yes;
            if (messageBoxResult == DialogButtons.None)
            {
                // The to-all buttons appear only when all documents are being closed, because only
                // then are there further documents the answer can apply to.
                var buttons = isClosingAllDocuments
                    ? DialogButtons.Yes | DialogButtons.No | DialogButtons.YesToAll | DialogButtons.NoToAll
                    : DialogButtons.Yes | DialogButtons.No;
                var message = Properties.Lang.ResourceManager.Format("SaveChangesConfirm", title);
                var dialog = new DecisionDialog(Properties.Lang.ResourceManager.Translate("Toolbox"), message, buttons, DialogButtons.No, TextAlignment.Center);
                DialogService.ShowDialog(dialog);
                messageBoxResult = dialog.Result;
            }

            switch (messageBoxResult)
            {
                case DialogButtons.None:
                    return null;
                case DialogButtons.YesToAll:
                    // Stores Yes for later documents in the close-all, then saves this one through
                    // the Yes branch.
                    saveAllDecision = DialogButtons.Yes;
                    goto case DialogButtons.Yes;
                case DialogButtons.NoToAll:
                    // Stores No so later documents in the close-all are skipped without a prompt.
                    saveAllDecision = DialogButtons.No;
                    return false;
                case DialogButtons.Yes:
                    string saveFile = Properties.Lang.ResourceManager.Format("SaveDocument", title);
                    string filePath = null;

                    if (!DialogService.SaveFile(string.Empty, ".tb4", out filePath, documentFileFilter, saveFile))
                        return null;

                    var stream = await ClientService.Client.SaveDocumentAsync(document);
                    // FileMode.Create overwrites any existing file at the chosen path.
                    using (var fileStream = new FileStream(filePath, FileMode.Create, FileAccess.Write))
                        stream.WriteTo(fileStream);

                    stream.Dispose();
                    DialogService.ShowMessage(Properties.Lang.ResourceManager.Translate("FileSaveSuccess"), Properties.Lang.ResourceManager.Translate("Message.FileSave"), null, TextAlignment.Center);

                    return true;
                default:
                    // Reached for a plain No answer, so the document is left unsaved.
                    return false;
            }
        }
    }
}
