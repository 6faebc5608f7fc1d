/*
 * Runs the module's search dialogs and turns a confirmed dialog result into a named
 * UISearchResult. Each dialog is resolved from the MEF CompositionContainer, shown modally through
 * DialogService and awaited. A result is built only when the dialog returns true and its
 * SearchResult is non-null; otherwise the method returns null. The UI handler methods do not open
 * dialogs themselves: they hand the DocumentTree's selected document to the matching client search
 * method. SaveWorkAsync saves changed client documents while the main window is disabled.
 */
using RENDALOR.Localization;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.InputSearch;
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Threading.Tasks;
using System.Windows;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.DataStructures;
using RENDALOR.UI.WPF.Tools.Dialogs;
using Toolbox.General.Server;
using Toolbox.Infrastructure;
using Toolbox.Infrastructure.MenuContexts;
using Toolbox.Infrastructure.Views;
using Toolbox.Modules.Input.Dialogs.SearchDialogs;
using Toolbox.Modules.Input.Properties;

namespace Toolbox.Modules.Input
{
    public partial class InputModuleController : ICurrentUIStateService, IInputModuleController, IMenuItemsProvider<DM_DepictionCellContext>
    {
        #region Other Methods

        /// <summary>
        /// Saves client documents one at a time in collection order. If the second of three
        /// documents yields null, the third is not saved and postAction does not run, but the
        /// finally block still re-enables the window.
        /// </summary>
        async Task SaveWorkAsync(Action postAction = null)
        {
            // The window stays disabled across all awaited saves, so the user cannot act on
            // documents while they are being written.
            IsMainWindowEnabled = false;

            try
            {
                foreach (var doc in this.ClientService.Client.Documents)
                {
                    bool? mouStatus = await SaveDocumentIfChangedAsync(doc);
                    // Only a null status stops the loop; true and false both move on to the next
                    // document.
                    if (mouStatus == null)
                        return;
                }
            }
            finally
            {
                // This runs on the early return and on exceptions too, so the window can never be
                // left disabled and the dialog buttons always return to OkCancel.
                IsMainWindowEnabled = true;
                DialogButton = DialogButtons.OkCancel;
            }

            // postAction is reached only when every document was processed without a null status.
            if (postAction != null) 
                postAction();

        }

        /// <summary>
        /// The list name is the searched CAS value with a "CAS: " prefix. For example, a searched
        /// value X gives "CAS: X".
        /// </summary>
        private async Task<UISearchResult> ExecuteCasSearchAsync()
        {
            ISearchByCASDialog dialog = CompositionContainer.GetExportedValue<ISearchByCASDialog>();
            // True means the user confirmed the dialog; any other outcome leads to a null return.
            bool result = await this.DialogService.ShowDialogAsync(dialog as Window, WindowStartupLocation.CenterOwner);
            UISearchResult result2 = null;
            if (result)
            {
                SearchResult dialogResult = dialog.SearchResult;
                if (dialogResult != null)
                    result2 = new UISearchResult($"CAS: {dialogResult.SearchedCas}", dialogResult.ChemList, dialogResult.SelectedIndexes);
            }
            dialog = null;
            return result2;
        }

        /// <summary>
        /// Unlike the CAS search, the searched name is used as the list name without a prefix.
        /// </summary>
        private async Task<UISearchResult> ExecuteCustomIdAsync()
        {
            ISearchByCustomIdDialog dialog = CompositionContainer.GetExportedValue<ISearchByCustomIdDialog>();
            bool result = await this.DialogService.ShowDialogAsync(dialog as Window, WindowStartupLocation.CenterOwner);
            UISearchResult result2 = null;
            if (result)
            {
                SearchResult dialogResult = dialog.SearchResult;
                if (dialogResult != null)
                    result2 = new UISearchResult(dialogResult.SearchedName, dialogResult.ChemList, dialogResult.SelectedIndexes);

            }
            dialog = null;
            return result2;
        }

        /// <summary>
        /// Builds its result the same way as the custom-id search, using SearchedName unchanged as
        /// the list name.
        /// </summary>
        private async Task<UISearchResult> ExecuteIUCLIDIdAsync()
        {
            ISearchByIUCLIDIdDialog dialog = CompositionContainer.GetExportedValue<ISearchByIUCLIDIdDialog>();
            bool result = await this.DialogService.ShowDialogAsync(dialog as Window, WindowStartupLocation.CenterOwner);
            UISearchResult result2 = null;

            if (result)
            {
                SearchResult dialogResult = dialog.SearchResult;
                if (dialogResult != null)
                    result2 = new UISearchResult(dialogResult.SearchedName, dialogResult.ChemList, dialogResult.SelectedIndexes);
            }
            dialog = null;
            return result2;
        }

        /// <summary>
        /// The list name is a localized format string chosen by the name-match option, with the
        /// searched text filled in.
        /// </summary>
        private async Task<UISearchResult> ExecuteNameSearchAsync()
        {
            ISearchByNameDialog dialog = CompositionContainer.GetExportedValue<ISearchByNameDialog>();
            bool result = await this.DialogService.ShowDialogAsync(dialog as Window, WindowStartupLocation.CenterOwner);
            UISearchResult result2 = null;
            if (result)
            {
                SearchResult dialogResult = dialog.SearchResult;
                if (dialogResult != null)
                {
                    // This default survives when the option matches none of the three cases in the
                    // switch.
                    string name = "N/A";

                    switch (dialogResult.SearchByNameOption)
                    {
                        case SearchNameOptions.Contains:
                            name = Lang.ResourceManager.Format("SearchDialog.Format.ListName.ByName.Contains", dialogResult.SearchedName);
                            break;
                        case SearchNameOptions.StartWith:
                            name = Lang.ResourceManager.Format("SearchDialog.Format.ListName.ByName.StartsWith", dialogResult.SearchedName);
                            break;
                        case SearchNameOptions.ExactMatch:
                            name = Lang.ResourceManager.Format("SearchDialog.Format.ListName.ByName.ExactMatch", dialogResult.SearchedName);
                            break;
                    }

                    result2 = new UISearchResult(name, dialogResult.ChemList, dialogResult.SelectedIndexes);
                }
            }
            dialog = null;
            return result2;
        }

        #endregion Other Methods

        #region Other Methods

        #region -- UI handler methods --

        /// <summary>
        /// These handlers only forward the currently selected document to the client; what is
        /// searched and where results go is decided by the client calls.
        /// </summary>
        async void ExecuteNameSearch()
        {
            IDocument document = DocumentTree.SelectedDocument;
            await this.ClientService.Client.UIExecuteNameSearchAsync(document);
        }

        async void ExecuteCasSearch()
        {
            IDocument document = DocumentTree.SelectedDocument;
            await this.ClientService.Client.UIExecuteCasSearchAsync(document);
        }

        async void ExecuteIUCLIDIdSearch()
        {
            IDocument document = DocumentTree.SelectedDocument;
            await this.ClientService.Client.UIExecuteIUCLIDIdSearchAsync(document);
        }

        async void ExecuteCustomIdSearch()
        {
            IDocument document = DocumentTree.SelectedDocument;
            await this.ClientService.Client.UIExecuteCustomIdSearchAsync(document);
        }

        async void SmartSearch()
        {
            IDocument document = DocumentTree.SelectedDocument;
            await this.ClientService.Client.UISearchBySmartAsync(document);
        }

        #endregion

        /// <summary>
        /// Unlike the other dialogs, this one is shown without a CenterOwner startup location. Its
        /// result is a SessionSmartsSearchResult, and the list name is the query with a "Depiction
        /// Search: " prefix.
        /// </summary>
        async Task<UISearchResult> ExecuteSearchByDepictionAsync(IDocument document = null)
        {
            ISearchByDepictionDialog dialog = CompositionContainer.GetExportedValue<ISearchByDepictionDialog>();
            bool result = await this.DialogService.ShowDialogAsync(dialog as Window);
            UISearchResult result2 = null;
            if (result)
            {
                SessionSmartsSearchResult dialogResult = dialog.SearchResult;
                if (dialogResult != null)
                    result2 = new UISearchResult($"Depiction Search: {dialogResult.SearchQuery}", dialogResult.ChemList, dialogResult.SelectedIndexes);
            }
            return result2;
        }

        #endregion Other Methods
    }
}
