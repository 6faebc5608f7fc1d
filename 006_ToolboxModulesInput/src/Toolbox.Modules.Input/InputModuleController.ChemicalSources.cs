/*
 * Handles the input module's commands for bringing chemicals into a document and for setting a
 * chemical list's target endpoint. The file commands all go through OpenFileAsync. Two of them
 * first put a directory or a path into the shared fields mSOpenFileDirectory or mSFileToOpen, and
 * clear that field in a finally block once the open ends. The search path works in two steps:
 * SelectListFromDataSourceAsync lets the user pick an inventory, database or metabolite database
 * and opens it as a chemical list, then UISearchSubstanceAsync lets the user pick chemicals from
 * that list and returns their positions. ConfigureChemicalList resolves its services from a
 * CompositionContainer, shows an endpoint selection window and passes the result to
 * SetTargetEndpointAsync.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.DataStructures;
using Toolbox.Docking.Client.Services;
using Toolbox.General.EndpointTree;
using Toolbox.General.EndpointTree.Endpoint;
using Toolbox.General.Substance.QA;
using Toolbox.Infrastructure;
using Toolbox.Infrastructure.EndpointSelection;
using Toolbox.Infrastructure.Generic;
using Toolbox.Infrastructure.MenuContexts;
using Toolbox.Infrastructure.Services;
using Toolbox.Infrastructure.Views;
using Toolbox.Modules.Input.Declarations;
using Toolbox.Modules.Input.Properties;

namespace Toolbox.Modules.Input
{

    public partial class InputModuleController : ICurrentUIStateService, IInputModuleController, IMenuItemsProvider<DM_DepictionCellContext>
    {
        private async void SelectFromFile(object arg)
        {
            // Asks the open to load only the selected chemicals, which is the only difference from
            // the plain open used by the other handlers.
            await OpenFileAsync(new OpenFileParams() { LoadOnlySelectedChems = true }).ConfigureAwait(true);
        }

        /// <summary>
        /// Loads the example endpoint studies.
        /// </summary>
        private async void LoadExampleEndpointStudies(object arg)
        {
            string examples = ToolboxDirectories.GetRelativeDir(ToolboxDirectories.GetExamplesDir(), true);

            // Check if examples directory exists, otherwise return
            if (!Directory.Exists(examples))
            {
                string infoText = string.Format(Toolbox.Modules.Input.Properties.Lang.DirectoryDoesntExist, examples);
                DialogService.ShowMessage(infoText, Toolbox.Modules.Input.Properties.Lang.Toolbox);
                return;
            }
            try
            {
                // The directory stays set only while the open runs; the finally block resets it to
                // null even if the open throws, so later opens do not start in the examples
                // folder.
                mSOpenFileDirectory = examples;
                await this.OpenFileAsync(new OpenFileParams()).ConfigureAwait(true);
            }
            finally
            {
                mSOpenFileDirectory = null;
            }
        }

        #region UISearchResult
        public async Task<UISearchResult> UISearchSubstanceAsync(IDocument document, SubstanceSourceType sourceType)
        {
            // A null result means the user cancelled the source dialog or picked an entry with no
            // caption, and this method then returns null too.
            Tuple<IChemicalList, string> result = await SelectListFromDataSourceAsync(document, sourceType, DialogService, ClientService).ConfigureAwait(true);
            if (result == null)
            {
                return null;
            }
            IChemicalList selectedChemicalList = result.Item1;
            string name = result.Item2;

            bool ok = false;
            IReadOnlyList<RENDALOR.Toolbox.CS.Declarations.Substance.ChemicalRef> chemicals = null;
            // The chemical picker runs on the UI dispatcher, so its out result is copied into the
            // captured locals ok and chemicals.
            await Application.Current.Dispatcher.InvokeAsync(() => { ok = selectedChemicalList.UISelectChemicals(out chemicals); });
            // Because of short-circuit evaluation, Any is only called when the picker succeeded
            // and chemicals has been assigned.
            if (ok == false || chemicals.Any() == false)
            {
                return null;
            }

            // Turns each chosen ChemicalRef into its index in the whole list. For example, if the
            // list is [A,B,C] and the user picks [C,A], the result is [2,0]; a reference not found
            // in the list gives -1.
            var realIdentifiers = chemicals.Select(chemicalRef => selectedChemicalList.ToList().IndexOf(chemicalRef)).ToList();

            return new UISearchResult(name, selectedChemicalList, realIdentifiers);

        }

        /// <summary>
        /// Selects the list from data source asynchronous.
        /// </summary>
        private async static Task<Tuple<IChemicalList, string>> SelectListFromDataSourceAsync(IDocument doc,
            SubstanceSourceType sourceType,
            IDialogService dialogService,
            IToolboxClientService clientService)
        {

            string name = "";

            IEnumerable<DatabaseToolboxObjectInfo> openService = null;

            // Each source type maps to a different collection of toolbox objects on the client.
            switch (sourceType)
            {
                case SubstanceSourceType.Inventory:
                    {
                        openService = clientService.Client.Inventories;
                        name = Toolbox.Modules.Input.Properties.Lang.Ribbon_Tab_Input_Group_SingleChemical_Button_Select_FromInventory;
                        break;
                    }
                case SubstanceSourceType.Database:
                    {
                        openService = clientService.Client.Databases;
                        name = Toolbox.Modules.Input.Properties.Lang.Ribbon_Tab_Input_Group_SingleChemical_Button_Select_FromDatabase;
                        break;
                    }
                case SubstanceSourceType.MetaboliteDatabase:
                    {
                        openService = clientService.Client.MetaboliteDatabases;
                        name = Toolbox.Modules.Input.Properties.Lang.Ribbon_Tab_Input_Group_SingleChemical_Button_Select_FromMetaboliteDatabase;
                        break;
                    }
                default:
                    // Any other SubstanceSourceType value throws instead of opening a dialog.
                    throw new ArgumentOutOfRangeException(nameof(sourceType));
            }

            bool ok = false;
            object selectionOptions = null;
            ToolboxObjectId acid = null;

            // The selection dialog runs on the UI dispatcher; it returns the chosen object's id
            // and any selection options through the captured locals.
            await Application.Current.Dispatcher.InvokeAsync(() => { ok = dialogService.SelectToolboxObject(openService, false, out acid, out selectionOptions); });

            if (ok == false || string.IsNullOrEmpty(acid?.Caption))
            {
                return null;
            }
            string toolboxObjectName = acid.Caption;
            // The source is opened by its caption, and the selection options from the dialog are
            // passed along.
            IChemicalList selectedChemicalList = await clientService.Client.OpenSourceAsync(doc, toolboxObjectName, sourceType, true, selectionOptions).ConfigureAwait(true);


            return new Tuple<IChemicalList, string>(selectedChemicalList, toolboxObjectName);
        }

        #endregion UISearchResult

        /// <summary>
        /// Loads the last used document.
        /// </summary>
        private async void LoadLastUsedDocument(object arg)
        {
            // If there is no file history, the command does nothing.
            if (mSLastUsedFileNames.Any())
            {
                List<string> sList = mSLastUsedFileNames.ToList();
                // The history is shown in the reverse of the order it is stored in.
                sList.Reverse();
                object selectedfile = null;
                if (DialogService.SelectOne(Toolbox.Modules.Input.Properties.Lang.LastUsedFiles,
                    "SingleSelection_List",
                    sList,
                    ref selectedfile))
                {
                    string path = selectedfile as string;

                    if (!string.IsNullOrEmpty(path))
                    {
                        // A chosen path that no longer exists on disk is skipped without a
                        // message.
                        if (File.Exists(path) == true)
                        {
                            try
                            {
                                // Uses the same set, open and reset-in-finally pattern as the
                                // examples folder, but here the field holds a specific file to
                                // open.
                                mSFileToOpen = path;

                                await this.OpenFileAsync(new OpenFileParams()).ConfigureAwait(true);

                            }
                            finally
                            {
                                mSFileToOpen = null;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads the most recent chemicals.
        /// </summary>
        private async void LoadMostRecentChemicals(object arg)
        {
            IDocument doc = this.DocumentTree.SelectedDocument;

            // The indeterminate progress stays visible until the open finishes, because the token
            // is disposed only after the await.
            using (ProgressToken pt = ProgressPanel.BeginIndeterminate())
            {
                // Task.Run unwraps the Task returned by the lambda, so the await waits for the
                // whole open, not just for the call to start it.
                await Task.Run(() =>
                {
                    return ClientService.Client.OpenMostRecentSourceAsync(doc);
                }).ConfigureAwait(true);

            }
        }

        /// <summary>
        /// Constructs a new list of selected substances.
        /// </summary>
        private async void ConstructListNew(object arg)
        {
            // This is an async void handler, so it could run again while an earlier call is still
            // awaiting; the flag drops those extra calls and is cleared in finally.
            if (isConstructListNewBusy) return;
            isConstructListNewBusy = true;
            try
            {
                IDocument currentDocument = this.DocumentTree.SelectedDocument;
                await this.ClientService.Client.UISelectFromLastUsedChemicalsAsync(currentDocument).ConfigureAwait(true);
            }
            finally
            {
                isConstructListNewBusy = false;
            }

        }

        /// <summary>
        /// Returns true only when the user accepts the dialog and the chosen endpoint has a
        /// non-empty rigid path.
        /// </summary>
        private async static Task<bool> ConfigureChemicalList(CompositionContainer compositionContainer, object arg)
        {
            IDocumentTree documentTree = compositionContainer.GetExportedValue<IDocumentTree>();
            IDialogService dialogService = compositionContainer.GetExportedValue<IDialogService>();
            IToolboxClientService clientService = compositionContainer.GetExportedValue<IToolboxClientService>();


            IChemicalList selectedList = documentTree.SelectedChemicalList;

            // Does nothing when no list is selected or a task is already running on it.
            if (selectedList == null || selectedList.IsTaskRunning) return false;

            // An endpoint passed as the command argument wins; otherwise the list's current
            // producer is preselected.
            ITreeNodeEndpoint producerEndpoint = arg as ITreeNodeEndpoint;
            if (producerEndpoint == null)
            {
                producerEndpoint = selectedList.TargetEndpoint.Producer as ITreeNodeEndpoint;
            }

            var window = compositionContainer.GetExportedValue<IFactoryEndpointSelection>().CreateLatest();
            window.ApplyTreeHierarchyOnActiveList = true;

            // The supporting-endpoints UI is used only if the window implements that extra
            // interface.
            var supportingEndpointsDialog = window as IEndpointSelectionDialogWithSupportingEndpoint;
            if (supportingEndpointsDialog != null)
            {
                supportingEndpointsDialog.ShowUseSupportingEndpointsUI();
            }

            window.AllowMixedEndpoint = true;

            if (producerEndpoint != null)
            {
                window.SelectedEndpoint = new DesignationOrdered(producerEndpoint.RigidPath,
                producerEndpoint.Description, producerEndpoint.FlexPathNames);
            }

            if (supportingEndpointsDialog != null)
            {
                // Fills the supporting endpoints from the list's current relevant producers.
                supportingEndpointsDialog.SupportingEndpoints = selectedList.TargetEndpoint.RelevantProducers.Select(producer => new DesignationOrdered(producer.RigidPath, producer.Description, producer.FlexPathNames)).ToList();
            }

            bool res = dialogService.ShowDialog(window as Window);
            // If the user cancels the dialog, the target endpoint is left unchanged.
            if (res == false)
            {
                return false;
            }

            var selectedEndpointTmp = window.SelectedEndpoint;

            bool selectedEndpointAvailable = selectedEndpointTmp != null &&
                selectedEndpointTmp.RigidPath.Any();

            var orderedMetadataLabels = new List<string>();
            // Keeps only the window's ordered labels that appear in the description's names, in
            // the window's order. For example, labels [X,Y,Z] with names {Z,X} give [X,Z].
            if (selectedEndpointTmp != null && selectedEndpointTmp.Description.AllNames.Any())
            {
                orderedMetadataLabels = window.OrderedMetadataLabels.Where(el => selectedEndpointTmp.Description.AllNames.Contains(el)).ToList();
            }
            // The endpoint is null when nothing was selected or the rigid path is empty;
            // SetTargetEndpointAsync is still called in that case.
            var selectedEndpoint = selectedEndpointAvailable ? new DesignationOrdered(selectedEndpointTmp.RigidPath, selectedEndpointTmp.Description, orderedMetadataLabels) : null;

            // Supporting endpoints are passed only when the dialog supports them and the user
            // chose to use them.
            await clientService.Client.SetTargetEndpointAsync(selectedList, new DesignationOrderedWithRelevant(selectedEndpoint, (supportingEndpointsDialog != null && supportingEndpointsDialog.UseSupportingEndpoints ? supportingEndpointsDialog.SupportingEndpoints : null)), false);
            return selectedEndpointAvailable;
        }

    }
}
