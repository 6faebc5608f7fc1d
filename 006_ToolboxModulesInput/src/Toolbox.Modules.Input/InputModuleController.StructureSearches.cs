/*
 * Lets the user enter a structure as SMARTS, SMILES or a mixture, sends it to the session server
 * for searching, and lets the user pick which hits to keep. Each entry point returns a
 * UISearchResult holding a caption, a chemical list and the selected indexes, or null when the
 * user cancels or no list comes back. When a search yields exactly one chemical, it is selected
 * directly. Any other count goes through SelectChemicalListAsync, which shows the selection dialog
 * and builds the result. DefineSubstanceAsync first keeps reopening the mixture editor until
 * server-side validation reports nothing.
 */
using RENDALOR.Toolbox.CS.Declarations.Session;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.InputSearch;
using Toolbox.Client.Declarations.Remote;
using Toolbox.Modules.Input.Properties;
using System.Collections.Generic;
using Toolbox.Infrastructure;
using Toolbox.Infrastructure.Declarations;
using Toolbox.Infrastructure.Views;
using System;
using System.Windows;
using Toolbox.General.Substance;
using Newtonsoft.Json.Linq;
using System.Windows.Threading;
using Toolbox.Docking.Client.Services;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.DataStructures;
using Toolbox.Client.Declarations.RemoteClients;
using static Toolbox.Client.Declarations.DataStructures.DefineSubstanceMode;
using RENDALOR.UI.WPF.Controls.Dialogs.StructureInput;
using RENDALOR.UI.WPF.Controls.MixtureEditor;
using RENDALOR.UI.WPF.Controls.MixtureEditor.Models;
using Toolbox.General.Substance.QA;
using System.IO;
using System.Drawing;
using Toolbox.Infrastructure.MenuContexts;
using Toolbox.Infrastructure.Events;
using System.Windows.Documents;
using Toolbox.Modules.Input.Dialogs.SearchDialogs;
using System.Threading.Tasks;
using System.Linq;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using Lamar;
using RENDALOR.StructureMap2;
using CommonServiceLocator;
using Microsoft.Win32;
using Toolbox.Client.Declarations.Services;
using RENDALOR.UI;
using DrawingHorizontalAlignment = System.Drawing.StringAlignment;
using RENDALOR.Controls;
using System.Windows.Media;
using HorizontalAlignment = System.Windows.HorizontalAlignment;
using VerticalAlignment = System.Windows.VerticalAlignment;

namespace Toolbox.Modules.Input
{
    public partial class InputModuleController : ICurrentUIStateService, IInputModuleController, IMenuItemsProvider<DM_DepictionCellContext>
    {
        public async Task<UISearchResult> SearchBySmartsAsync(IDocument document)
        {
            // Without a selected data source no search can run, so the user is told and null is
            // returned before any dialog opens.
            if (!ServiceLocator.Current.GetInstance<IEndpointController>().HasAnySelectedSources)
            {
                this.DialogService.ShowMessage(Lang.CheckDataSourceFirst,
                            Lang.Toolbox, null, TextAlignment.Center);
                return null;
            }

            var dialog = new StructureInputDialog(StructureInputMode.Smarts, true);
            if (! await DialogService.ShowDialogAsync(dialog, WindowStartupLocation.CenterOwner))
            {
                return null;
            }

            // The SMARTS text entered in Smarts mode is read from the dialog's SMILES property.
            var smarts = dialog.SMILES;
            if (string.IsNullOrEmpty(smarts))
            {
                return null;
            }

            var caption = $"SMILES: {smarts}";

            // The request carries the document tree's selected document id, while the session
            // action itself runs against the document passed in.
            SessionSmartsSearchRequest request =
                new SessionSmartsSearchRequest(smarts, DocumentTree.SelectedDocument.Id, caption);
            SessionSmartsSearchResult result = await this.ClientService.Client.ExecuteSessionActionAsync<SessionSmartsSearchRequest, SessionSmartsSearchResult>("SMARTs " + Lang.Action_SmartSearch,
                document, null, request, true);

            // A null ChemicalList ends the search with null. An empty list is not caught here and
            // falls through to the selection dialog.
            if (result.ChemicalList == null)
            {
                return null;
            }

            var resultChemicalList = new ChemicalList(document, null, false, result.ChemicalList);
            List<int> selectedIndexes = null;
            bool dialogOpened = true;
            // With exactly one hit the loop adds only index 0, so that chemical is selected
            // without showing a dialog. Counts of 0 or 2 and more go to the dialog.
            if (resultChemicalList.Count == 1)
            {
                selectedIndexes = new List<int>();
                for (int i = 0; i < resultChemicalList.Count; i++)
                {
                    selectedIndexes.Add(i);
                }
            }
            else
            {
                // The server's chemical statuses are passed along with autoSelected set to true.
                // The returned indexes are applied to resultChemicalList, and the dialog's own
                // ChemList is not used.
                var selection = await SelectChemicalListAsync(resultChemicalList, result.ChemicalStatuses, true, "Search by SMARTs");
                dialogOpened = selection != null;
                selectedIndexes = selection?.SelectedIndexes;
                if (!dialogOpened)
                {
                    return null;
                }
            }
            return new UISearchResult("Search by SMARTs", resultChemicalList, selectedIndexes);
        }

        public async Task<UISearchResult> SearchBySmilesAsync(IDocument document)
        {
            var dialog = new StructureInputDialog(StructureInputMode.Smiles, true);
            if (!await DialogService.ShowDialogAsync(dialog, WindowStartupLocation.CenterOwner))
            {
                return null;
            }

            var smiles = dialog.SMILES;
            if (string.IsNullOrEmpty(smiles))
            {
                return null;
            }

            var result = await GetListWithSearchBySmilesResults(smiles, true);
            if (result == null)
            {
                return null;
            }

            // Item3 picks the caption suffix. True appends the "do not account stereo" text, and
            // false appends the "account stereo" text.
            var dialogCaption = result.Item3
                ? Lang.SearchBySmiles_ListCaption + " (" + Lang.SearchBySmiles_DoNotAccountStereo + ")"
                : Lang.SearchBySmiles_ListCaption + " (" + Lang.SearchBySmiles_AccountStereo + ")";
            return new UISearchResult(dialogCaption, result.Item1, result.Item2);
        }

        public async Task<UISearchResult> DefineSubstanceAsync(DefineSubstanceMode mode, IDocument document)
        {
            // The same session API instance serves both the validation calls inside the loop and
            // the final search.
            var remote = StructureMapContainer.Container.GetInstance<ISessionApi>();
            var mixture = new Mixture();
            // The current chemical is read once, before the mode changes. It supplies the mixture
            // for in-place editing and decides below whether the mixture's Smiles is cleared.
            var currentSubstance = GetCurrentState().Chemical;
            // Edit only becomes Edit_In_Place if the user confirms. If they decline, editing
            // starts from the empty Mixture created above.
            if(mode == Edit)
            {
                if(this.DialogService.Confirm(Lang.EditSubstance))
                {
                    mode = Edit_In_Place;
                }
            }
            if (mode == Edit_In_Place)
            {
                // Converting the current chemical into a mixture runs on a thread-pool thread. The
                // UI thread is not blocked while it runs.
                mixture = await Task.Run(() => GetMixtureFromChemical(currentSubstance));
            }

            InputSubstance inputSubs;
            bool warningsOcurred;
            // Every pass reopens the editor on the same mixture object, so the user's previous
            // edits remain. Cancelling returns null, and the loop only ends once validation
            // returns an empty report.
            do
            {
                var mixtureDialog = new MixtureEditorDialog(mixture, MixtureEditorMode.InputMixture);

                if (! await DialogService.ShowDialogAsync(mixtureDialog, WindowStartupLocation.CenterOwner))
                {
                    return null;
                }

                // Whenever a chemical is current, in any mode, the mixture's Smiles is set to null
                // before the mixture is converted.
                if (currentSubstance != null)
                {
                    mixture.Smiles = null;
                };

                inputSubs = InputSubstanceHelper.Create(mixture);

                var validationParameters = new ValidateInputSubstanceQuantitiesAPIParameters(document.Id, inputSubs);
                var validationResult = await remote.ExecuteSessionMethodAsync<ValidateInputSubstanceQuantitiesAPIParameters, ValidateInputSubstanceQuantitiesAPIResult>(validationParameters);

                // A non-empty report counts as a warning. It is shown to the user, and the loop
                // then reopens the editor.
                warningsOcurred = !string.IsNullOrEmpty(validationResult.Report);
                if (warningsOcurred)
                {
                    this.DialogService.ShowMessage(validationResult.Report,
                        Lang.Toolbox, null, TextAlignment.Center);
                }
            }
            while (warningsOcurred);

            SessionInputSubstanceSearchParameter request =
                new SessionInputSubstanceSearchParameter(inputSubs, document.Id, "Substance");
            SessionInputSubstanceSearchResult result = await remote.ExecuteSessionMethodAsync<SessionInputSubstanceSearchParameter, SessionInputSubstanceSearchResult>(request);
            IChemicalList list = new ChemicalList(document, null, false, result.ChemicalList);

            List<int> indexes = new List<int>();
            // The same single-hit rule applies here. Otherwise the dialog opens with no statuses,
            // no auto-selection and an empty caption, and its returned ChemList replaces the
            // server list.
            if (list.Count == 1)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    indexes.Add(i);
                }
            }
            else
            {
                var selectResult = await SelectChemicalListAsync(list, null, false, "");

                if (selectResult == null)
                {
                    return null;
                }
                list = selectResult.ChemList;
                indexes = selectResult.SelectedIndexes;
            }
            return new UISearchResult("Substance", list, indexes);
        }

        /// <summary>
        /// As an async void method it gives callers nothing to await. Any exception from the call
        /// is not returned to them.
        /// </summary>
        public async void SearchPropertyByStructureCDKAsync()
        {
            await this.ClientService.Client.UISMILESNameSearchAsync(this.DocumentTree.SelectedDocument);
        }

        public async Task<UISearchResult> SelectChemicalListAsync(IChemicalList list, IReadOnlyList<ChemicalStatus> chemStatuses, bool autoSelected, string dialogCaption)
        {
            // The dialog comes from the composition container and is loaded with the list, the
            // statuses and the auto-select flag before it is shown.
            var dialog = this.CompositionContainer.GetExportedValue<ISelectChemicalsDialog>();
            dialog.LoadList(list, chemStatuses, autoSelected);
            dialog.Title = dialogCaption;

            // Null is returned both when the dialog is cancelled and when it closes without a
            // SearchResult.
            if (!await DialogService.ShowDialogAsync(dialog as Window, WindowStartupLocation.CenterOwner) || dialog.SearchResult == null)
            {
                return null;
            }

            var searchResult = dialog.SearchResult;
            // The caption is formatted with the selected count and the full input count. For
            // example, 3 picked from 10 formats as 3 and 10.
            return new UISearchResult(string.Format(Lang.SelectChemicalsDialog_Format_ListName, searchResult.SelectedIndexes.Count, list.Count),
                searchResult.ChemList, searchResult.SelectedIndexes);
        }
    }
}
