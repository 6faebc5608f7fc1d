/*
 * Connects the Toolbox client's UI callbacks to dialog-based handlers in this controller, builds
 * the ribbon commands and registers commands with the command invoke service. The constructor sets
 * the query tool to search mode, then InitializeService stores the event aggregator and client
 * before assigning callbacks and commands, then the invoke-service commands are registered. The
 * client later calls back into the Ui* methods whenever it needs a name, a search, a file, a data
 * source or a chemical selection. The file-dialog fields, the last-used file list and the
 * query-tool result fields are state shared between these callbacks. GetCurrentState reads the
 * selected document, list and matrix cell on the UI dispatcher.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using RENDALOR.Controls;
using RENDALOR.Localization;
using RENDALOR.StructureMap2;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.InputSearch;
using RENDALOR.UI.WPF.Controls.MixtureEditor.Models;
using RENDALOR.UI.WPF.Tools.Commands;
using RENDALOR.UI.WPF.Tools.Dialogs;
using Microsoft.Win32;
using Prism.Commands;
using Prism.Events;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.DataStructures;
using Toolbox.Client.Declarations.Remote;
using Toolbox.Client.Declarations.Services;
using Toolbox.Docking.Client.Services;
using Toolbox.General;
using Toolbox.General.Substance;
using Toolbox.General.Substance.QA;
using Toolbox.Infrastructure;
using Toolbox.Infrastructure.Declarations;
using Toolbox.Infrastructure.DialoggifiedModules;
using Toolbox.Infrastructure.Events;
using Toolbox.Infrastructure.MenuContexts;
using Toolbox.Infrastructure.Services;
using Toolbox.Infrastructure.Views;
using Toolbox.Modules.Input.Declarations;
using Toolbox.Modules.Input.Dialogs.Document;
using Toolbox.Modules.Input.Properties;
using Toolbox.UI.WPF.Dialogs.ChemicalListExplorer;
using Toolbox.UI.WPF.Dialogs.SelectDataSource;

namespace Toolbox.Modules.Input
{
    /// <summary>
    /// Input module main controller
    /// </summary>
    [Export(typeof(IMenuItemsProvider<DM_DepictionCellContext>))]
    [Export (typeof(IInputModuleController))]
    [Export (typeof(InputModuleController))]
    [Export(typeof(ICurrentUIStateService))]
    public partial class InputModuleController
        : ICurrentUIStateService, IInputModuleController, IMenuItemsProvider<DM_DepictionCellContext>
    {
        /// <summary>
        /// Settings key under which UiShowFileOpenDialog saves the whole list of last used file
        /// names.
        /// </summary>
        static readonly string sLastUsedFilesKey;
        /// <summary>
        /// File dialog filter that admits only .tb4 documents.
        /// </summary>
        readonly string documentFileFilter = "Toolbox documents (*.tb4)|*.tb4";

        bool mSFlipVertical = false,
            mSFlipHorizontal = false;

        // the file the file dialog takes without asking, and the directory it starts in
        private string mSFileToOpen = null,
            mSOpenFileDirectory = null,
            mSManualServiceSearchUrl = null;

        private UIWorkflowType mSCurrentWorkflowMode;


        /// <summary>
        /// Backing field of SettingsService, which UiShowFileOpenDialog writes the last used file
        /// list through.
        /// </summary>
        IToolboxSettingsService mSSettingsService;
        /// <summary>
        /// Set once in InitializeService; the registered commands and callbacks read it each time
        /// they run.
        /// </summary>
        IToolboxClientService mSClient;
        IChemicalList _activeChemicalList;
        /// <summary>
        /// One list instance for the object's lifetime: the LastUsedFileNames setter clears and
        /// refills it, and UiShowFileOpenDialog appends to it without duplicates.
        /// </summary>
        readonly List<string> mSLastUsedFileNames = new List<string>();
        EventHandler<UIWorkflowTypeChangedEventArgs> mSWorkflowTypeChanged;

        // The one client (IToolboxClientService.Client) under the name the partial class reaches it by
        IToolboxClientService ClientService => mSClient;

        // Fills the list of last used files anew
        List<string> LastUsedFileNames { set { mSLastUsedFileNames.Clear(); mSLastUsedFileNames.AddRange(value); } }

        // Backing fields of the imports and commands
        IDocumentTree _documentTree;
        IDialogService _dialogService;
        CompositionContainer _compositionContainer;
        IProgressPanel _progressPanel;
        IToolboxNotificationService _notificationService;
        IKeyboardShortcutsService _shortcutService;
        /// <summary>
        /// The workflow service is resolved only on first access of Value, not when the controller
        /// is built.
        /// </summary>
        Lazy<IWorkflowService> _workflowService;
        IEventAggregator _eventAggregator;
        IToolboxCommandInvokeService _commandInvokeService;
        DM_DepictionCellContext _context;
        /// <summary>
        /// All of these except those named at the next field are parameterless; InitializeService
        /// creates them and exposes them through the command properties.
        /// </summary>
        DelegateCommand _newDocumentCommand, _openDocumentCommand, _searchByCASCommand, _searchByCustomIdCommand, _searchByIUCLIDIdCommand, _openDataBaseCommand, _selectFromDatabaseCommand, _selectFromMetaboliteDatabaseCommand, _selectFromInventoryCommand,
            _openInventoryCommand, _openMetaboliteDatabaseCommand, _searchByNameCommand, _searchByStructureCommand, _searchBySubstructureCommand, _openFileCommand, _interruptCurrentTaskCommand, _inputChemicalCommand, _inputMixtureCommand, _querySearchCommand,
            _iuclidSimpleSearchCommand, _iuclidAdvancedSearchCommand, _selectFromFileCommand, _selectFromLastUsedFilesCommand, _selectFromLastUsedChemicalsCommand, _selectFromExampleFolderCommand, _undoCommand, _redoCommand, _aboutCommand;
        /// <summary>
        /// ParameterCommand handlers receive the command parameter as an object.
        /// </summary>
        ParameterCommand _closeDocumentCommand, _saveDocumentCommand, _selectTargetEndpointCommand;

        // State of the commands
        bool _simpleLegendSkipped;   // the simple colour legend is not shown again
        /// <summary>
        /// MEF fills this field only after the importing constructor returns, so the constructor
        /// cannot use it.
        /// </summary>
        [Import]
        DialogWorkshop _dialogWorkshop;
        /// <summary>
        /// Each access builds a new DocumentSaveService from the current client and DialogService,
        /// so no save state carries over between uses.
        /// </summary>
        DocumentSaveService _documentSaveService => new DocumentSaveService(mSClient, DialogService);
        bool isOpeningDocument, isClosingDocument, isClosingAllDocuments, isConstructListNewBusy, TaskbarToplevelProgress;
        DialogButtons saveAllDecision, closeAllDialogButtons, DialogButton;
        /// <summary>
        /// Reads and writes the main window's IsEnabled directly, so it must be used on the WPF UI
        /// thread.
        /// </summary>
        bool IsMainWindowEnabled { get => Application.Current.MainWindow.IsEnabled; set => Application.Current.MainWindow.IsEnabled = value; }
        /// <summary>
        /// Section and title texts for the prompt that asks whether to define a list's target
        /// endpoint.
        /// </summary>
        const string ResolveEndpointLabelForSubstance_Section = "Target endpoint";
        const string ResolveEndpointLabelForSubstance_Title = "Define the target endpoint of the list?";

        // The query tool search
        QueryToolMode m_QueryToolMode;
        object m_CurrentQueryScheme;
        /// <summary>
        /// Set together with m_SearchGraph by SelectQueryByQueryDialog; the
        /// UiGetQueryToolSearchGraph callback reads both right after that dialog closes.
        /// </summary>
        bool m_IsQueryToolDialogOk;
        RENDALOR.SearchTree.SearchGraph m_SearchGraph;
        IChemicalList InitialChemicalList;
        IDocument SelectedDocument;
        string m_SuggestedListName;
        IEnumerable<int> m_SelectedQueryChemIds;
        InvokeQueryToolArgs m_InvokeQueryToolArgs;

        /// <summary>
        /// Initializes a new instance of the <see cref="InputModuleController"/> class.
        /// </summary>
        /// <param name="client">A client service to operate with.</param>
        /// <param name="eventAggregator">The event aggregator.</param>
        /// <param name="integrationSvr">The integration service.</param>
        /// <param name="invokeCommandService">The command invoke service.</param>
        [ImportingConstructor]
        public InputModuleController(IToolboxClientService client, IEventAggregator eventAggregator, IModuleIntegrationService integrationSvr, IToolboxCommandInvokeService invokeCommandService)
        {
            // InitializeService runs before the invoke-service registrations, so EventAggregator
            // and mSClient are already set when any registered command can run.
            DefineSourceType();
            InitializeService(client, eventAggregator, integrationSvr);
            InitializeCommandInvokeService(invokeCommandService);
        }

        /// <summary>
        /// The query tool starts as a search of chemicals (not a gathering of data).
        /// </summary>
        private void DefineSourceType()
        {
            m_QueryToolMode = QueryToolMode.SEARCH;
        }

        private void InitializeCommandInvokeService(IToolboxCommandInvokeService service)
        {
            // Stores the service so other members can use it beyond these registrations.
            CommandInvokeService = service;

            // Each registration binds a ToolboxConstants command key to a handler that receives
            // the invoker's parameter.
            service.Register(
                ToolboxConstants.IC_ShowSimpleColorLegend,
                new ParameterCommand(ShowSimpleColorLegend));

            service.Register(
                ToolboxConstants.IC_ShowFullColorLegend,
                new ParameterCommand(ShowFullColorLegend));

            service.Register(
                ToolboxConstants.IC_QueryToolEx,
                new ParameterCommand(ShowQueryToolEx));

            // A parameter that is not an Action arrives as a null postAction; the task is
            // discarded, so the command returns before saving finishes.
            service.Register(
                ToolboxConstants.IC_SaveWork,
                new ParameterCommand(postAction => _ = SaveWorkAsync(postAction as Action)));

            // Ignores its parameter and always edits the document selected in the document tree;
            // the search task is not awaited.
            service.Register(
                ToolboxConstants.IC_EditComposition,
                new ParameterCommand(_ => mSClient.Client.UISubstanceSearchAsync(DocumentTree.SelectedDocument, DefineSubstanceMode.Edit)));
        }

        private void ShowQueryToolEx(object obj)
        {
            // Expects an InvokeQueryToolArgs; a missing List is filled in on the caller's own args
            // object.
            var arg = obj as InvokeQueryToolArgs;

            if (arg.List == null)
            {
                arg.List = DocumentTree.SelectedChemicalList;
            }

#pragma warning disable 4014
            // Warning 4014 is silenced because the task is deliberately not awaited, so the
            // command returns while the query tool is still running.
            HandleQueryToolImpl(arg);
#pragma warning restore 4014
        }

        /// <summary>
        /// Initializes the service.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <param name="eventAggregator">The event aggregator.</param>
        /// <param name="integrationSvr">The integration service.</param>
        private void InitializeService(IToolboxClientService client, IEventAggregator eventAggregator, IModuleIntegrationService integrationSvr)
        {
            EventAggregator = eventAggregator;
            mSClient = client;

            // From here on the client calls these methods whenever it needs UI input; each keeps
            // the signature the client defines for that callback.
            mSClient.Client.UIDocumentNameDefine = UIDocumentNameDefine;
            mSClient.Client.UICasSearchDialog = UiCasSearchDialog;
            mSClient.Client.UICustomIdSearchDialog = UiCustomIdSearchDialog;
            mSClient.Client.UIIUCLIDIdSearchDialog = UiIucLidSearchDialog;
            mSClient.Client.UISMARTSSearchDialog = UiSmartsSearchDialog;
            mSClient.Client.UISubstanceSearchDialog = UiSubstanceSearchDialog;
            mSClient.Client.UINameSearchDialog = UiNameSearchDialog;
            mSClient.Client.UISMILESSearchDialog = UiSmilesSearchDialog;
            mSClient.Client.UISelectChemicals = UiSelectChemicals;
            mSClient.Client.UiShowFileOpenDialog = UiShowFileOpenDialog;
            mSClient.Client.UiSelectDataSource = SelectSourceFromList;
            mSClient.Client.UiSelectFromDataSource = UiSelectFromDataSource;
            mSClient.Client.UiSetLoadingTaskIndeterminate = UiSetLoadingTaskIndeterminate;
            mSClient.Client.UiSetLoadingTaskTerminated = UiSetLoadingTaskTerminated;
            mSClient.Client.UiSelectSubstances = UISearchSubstanceAsync;
            mSClient.Client.UiSelectFromList = SelectChemicalListAsync;
            // Runs the query dialog synchronously, then returns the graph only if the dialog ended
            // with OK and null otherwise, relying on SelectQueryByQueryDialog to set both fields
            // first.
            mSClient.Client.UiGetQueryToolSearchGraph = title => { SelectQueryByQueryDialog(title); return m_IsQueryToolDialogOk ? m_SearchGraph : null; };

            NewDocumentCommand = new DelegateCommand(CreateNewDocument);
            CloseDocumentCommand = new ParameterCommand(CloseDocument);
            SaveDocumentCommand = new ParameterCommand(SaveDocument);
            OpenDocumentCommand = new DelegateCommand(OpenDocument);
            SearchByCASCommand = new DelegateCommand(SearchByCAS);
            SearchByCustomIdCommand = new DelegateCommand(SearchByCustomIdAsync);
            SearchByIUCLIDIdCommand = new DelegateCommand(SearchByIUCLIDIdAsync);
            SearchByNameCommand = new DelegateCommand(ExecuteNameSearch);
            SearchByStructureCommand = new DelegateCommand(SearchPropertyByStructureCDKAsync);
            SearchBySubstructureCommand = new DelegateCommand(SmartSearch);
            OpenFileCommand = new DelegateCommand(OpenFile);
            OpenDataBaseCommand = new DelegateCommand(OpenSourceFromList);
            OpenInventoryCommand = new DelegateCommand(OpenInventory);
            OpenMetaboliteDatabaseCommand = new DelegateCommand(OpenMetaboliteDatabase);
            SelectFromDatabaseCommand = new DelegateCommand(SelectFromDatabase);
            SelectFromMetaboliteDatabaseCommand = new DelegateCommand(SelectFromMetaboliteList);
            SelectFromInventoryCommand = new DelegateCommand(SelectFromInventory);
            // Must exist before the ribbon button is added, which binds to this command.
            InterruptCurrentTaskCommand = new DelegateCommand(InterruptCurrentTask);
            InputMixtureCommand = new DelegateCommand(DefineSubstance);
            SelectTargetEndpointCommand = new ParameterCommand(SelectTargetEndpoint);
            QuerySearchCommand = new DelegateCommand(QuerySearch);
            IUCLIDSimpleSearchCommand = new DelegateCommand(IUCLIDSimpleSearch);
            IUCLIDAdvancedSearchCommand = new DelegateCommand(IUCLIDAdvancedSearch);
            // These four pass null as the handler argument.
            SelectFromFileCommand = new DelegateCommand(() => SelectFromFile(null));
            SelectFromLastUsedFilesCommand = new DelegateCommand(() => LoadLastUsedDocument(null));
            SelectFromLastUsedChemicalsCommand = new DelegateCommand(() => ConstructListNew(null));
            SelectFromExampleFolderCommand = new DelegateCommand(() => LoadExampleEndpointStudies(null));
            UndoCommand = new DelegateCommand(Undo);
            RedoCommand = new DelegateCommand(Redo);
            AboutCommand = new DelegateCommand(About);

            // Adds a Stop action button to the ribbon's extra panels, with caption and tooltip
            // taken from the Lang resources by key, wired to InterruptCurrentTaskCommand.
            integrationSvr.Ribbon.ExtraPanels.AddActionButton(InterruptCurrentTaskCommand, "Interrupt", "Stop", new DynamicString("ActionButton.Stop", Lang.ResourceManager), new DynamicString("ActionButton.Stop.Tooltip", Lang.ResourceManager));

            // Keeps the controller informed whenever the document tree's selected chemical list
            // changes.
            EventAggregator.GetEvent<DocumentTreeSelectedChemicalListChangedEvent>().Subscribe(InputModuleController_ActiveChemicalListChanged);
        }

        private void UiSetLoadingTaskTerminated(string message)
        {
            // Same call as UiSetLoadingTaskIndeterminate, but with the second flag false.
            ProgressPanel.SetIndeterminate(message, false, false);
        }

        private void UiSetLoadingTaskIndeterminate(string message)
        {
            ProgressPanel.SetIndeterminate(message, true, false);
        }

        string SuggestedDocumentNameFormat
        {
            get
            {
                // The translation is looked up again on every read, including each pass of the
                // naming loop.
                string defaultNameFormat = Properties.Lang.ResourceManager.Translate("Ribbon.Tab.Input.Group.Button.New.Format.SuggestedName");
                // Without a {0} placeholder the counter would never appear; for example a format
                // of "Document" becomes "Document {0}", giving "Document 1".
                if (!defaultNameFormat.Contains("{0}"))
                {
                    defaultNameFormat = defaultNameFormat + " {0}";
                }

                return defaultNameFormat;
            }
        }

        /// <summary>
        /// Creates the new suggested name.
        /// </summary>
        /// <returns>Counter that gives a new (unknown) document name</returns>
        private int CreateNewSuggestedDocumentName()
        {
            // Captions are collected once; the counter starts at 1 and rises until its formatted
            // name is not among them. With captions "Document 1" and "Document 2" and format
            // "Document {0}" it returns 3; with only "Document 2" it returns 1.
            var documentNames = mSClient.Client.Documents.Select(d => d.Caption).ToList();

            var newNameCounter = 1;
            while (documentNames.Any((n) => n == SuggestedDocumentNameFormat.SafeFormat(newNameCounter)))
            {
                newNameCounter++;
            }

            return newNameCounter;
        }

        /// <summary>
        /// Uis the define new document naming.
        /// </summary>
        /// <param name="name">Out new document name</param>
        /// <param name="mode"></param>
        /// <returns></returns>
        private bool UIDocumentNameDefine(out string name,out StereoMode mode)
        {
            // The out values are set before the dialog opens, so a cancelled dialog leaves null
            // and IgnoreStereo.
            name = null;
            mode = StereoMode.IgnoreStereo;

            int newNameCounter = this.CreateNewSuggestedDocumentName();
            // The dialog starts with the suggested unique name, but the name the user keeps is
            // returned as entered.
            var dialog = new DefineNewDocumentDialog(SuggestedDocumentNameFormat.SafeFormat(newNameCounter));

            if (DialogService.ShowDialog(dialog, WindowStartupLocation.CenterOwner))
            {
                name = dialog.DesiredName;
                mode = dialog.Mode;
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// Uis the cas search.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <returns></returns>
        private async Task<UISearchResult> UiCasSearchDialog(IDocument document)
        {
            // Adapts the client's callback signature; the document argument is not used.
            return await ExecuteCasSearchAsync();
        }

        private async Task<UISearchResult> UiCustomIdSearchDialog(IDocument document)
        {
            return await ExecuteCustomIdAsync();
        }

        private async Task<UISearchResult> UiIucLidSearchDialog(IDocument document)
        {
            return await ExecuteIUCLIDIdAsync();
        }


        /// <summary>
        /// Uis the SMILES search.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <returns></returns>
        private async Task<UISearchResult> UiSmilesSearchDialog(IDocument document)
        {
            // Unlike the CAS, custom id and IUCLID wrappers, this one passes the document on.
            return await SearchBySmilesAsync(document);
        }

        /// <summary>
        /// Uis the smarts search.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <returns></returns>
        private async Task<UISearchResult> UiSmartsSearchDialog(IDocument document)
        {
            return await SearchBySmartsAsync(document);
        }

        /// <summary>
        /// Uis the select chemicals.
        /// </summary>
        /// <param name="dialogCaption">The dialog caption.</param>
        /// <param name="document">The document.</param>
        /// <param name="list">The list.</param>
        /// <param name="chemStatuses">The chem statuses.</param>
        /// <param name="autoSelected">if set to <c>true</c> [automatic selected].</param>
        /// <returns></returns>
        private async Task<UISearchResult> UiSelectChemicals
        (string dialogCaption, IDocument document, IChemicalList list, IReadOnlyList<ChemicalStatus> chemStatuses, bool autoSelected)
        {
            // The explorer view model is built from the document, the list and the per-chemical
            // statuses, and the view is bound to it before showing.
            var mvm = new ChemicalListExplorerViewModel(document, list, chemStatuses);
            var mdv = new ChemicalListExplorerView();

            mvm.IsAutoSelected = autoSelected;
            // Auto-selection, when requested, is limited to chemicals with an IUCLID id.
            mvm.IsAutoSelectedHasIUCLIDIdOnly = true;
            mdv.DataContext = mvm;

            mdv.Title = dialogCaption;
            mdv.PreferedChemicalListViewAirspaceMode = 1;

            var res = DialogService.ShowDialog(mdv);

            // On OK the result carries the caption, the list and the chosen indexes; any other
            // outcome gives a result constructed with false.
            return res ? new UISearchResult(dialogCaption, list, mvm.SelectedIndexes) : new UISearchResult(false);
        }

        /// <summary>
        /// ShowSubstanceSearchDialog.
        /// </summary>
        /// <param name="document"> Target document.</param>
        /// <param name="mode"></param>
        private async Task<UISearchResult> UiSubstanceSearchDialog(IDocument document, DefineSubstanceMode mode = DefineSubstanceMode.Default)
        {
            // Callers that omit mode get DefineSubstanceMode.Default.
            return await DefineSubstanceAsync(mode, document);
        }

        /// <summary>
        /// A null chemical, or a session reply without substance info, yields an empty Mixture
        /// instead of null.
        /// </summary>
        private Mixture GetMixtureFromChemical(IChemical result)
        {
            if (result != null)
            {
                var sessionApi = StructureMapContainer.Container.GetInstance<ISessionApi>();
                // The request uses the stereo mode of the currently selected document, not of the
                // chemical's own document.
                var request = new RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.GetInfo.GetSubstanceInfoParameters(result,
                    new RENDALOR.Toolbox.CS.Declarations.Session.TaskCondition(DocumentTree.SelectedDocument.StereoMode));

                // Runs the session method synchronously on the calling thread.
                var sessionResult = sessionApi.ExecuteSessionMethod<RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.GetInfo.GetSubstanceInfoParameters, RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.GetInfo.GetSubstanceInfoResult>(request);

                if (sessionResult.SubstanceInfo != null)
                {
                    return sessionResult.SubstanceInfo.ToMixture();
                }
            }

            return new Mixture();
        }

        /// <summary>
        /// Uis the name search.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <returns></returns>
        private async Task<UISearchResult> UiNameSearchDialog(IDocument document)
        {
            return await ExecuteNameSearchAsync();
        }


        private async Task<UISearchResult> UiSelectFromDataSource(IDocument document, SubstanceSourceType sourceType)
        {
            // A null reply means the selection was cancelled and maps to a result constructed with
            // false.
            var uiResult = await Input.InputModuleController.SelectListFromDataSourceAsync(document, sourceType, DialogService, mSClient);
            if (uiResult == null)
                return new UISearchResult(false);

            bool mustSelect = true;

            var list = uiResult.Item1;
            // Falls back to the common substances list name when the source gives no name.
            var listName = uiResult.Item2 == null ? Input.Properties.Lang.CommonSubstancesList : uiResult.Item2;

            // A reply with a null list is treated as an unavailable data source and shows the
            // error dialog.
            if (list == null)
            {
                mustSelect = false;

                switch (DialogService.ShowDialog(new ChemicalListSourceErrorDialog(LoadFromSourceError.DataSourceNotAvailable)
                {
                    Owner = Application.Current.MainWindow
                }))
                {
                    // A true dialog result starts the whole selection again with the same document
                    // and source type; false or null returns a result constructed with false.
                    case true:
                        return await this.UiSelectFromDataSource(document, sourceType);

                    default:
                        return new UISearchResult(false);
                }
            }

            // Only reached with a non-null list, so mustSelect is still true here.
            var result = new UISearchResult(list, mustSelect)
            {
                LoadedDataSourceName = listName
            };

            return result;
        }



        /// <summary>
        /// Uis the show file open dialog.
        /// </summary>
        /// <param name="fileName">Out file name</param>
        /// <returns></returns>
        private bool UiShowFileOpenDialog(out string fileName)
        {
            // A preset file is returned without showing a dialog and without touching the
            // remembered directory or the last used list.
            if (mSFileToOpen != null)
            {
                fileName = mSFileToOpen;
                return true;
            }

            fileName = null;

            var dlg = new OpenFileDialog();
            // The first entry combines all four extensions, so the dialog opens showing every
            // supported file.
            dlg.Filter = @"All supported formats|*.smi;*.sdf;*.mol;*.txt|SMILES files|*.smi|SDF files|*.sdf|MOL files|*.mol|Text files|*.txt";
            dlg.CheckPathExists = true;

            // A preset start directory wins over the directory last remembered by the dialog
            // service.
            if (!string.IsNullOrEmpty(mSOpenFileDirectory))
            {
                dlg.InitialDirectory = mSOpenFileDirectory;
            }
            else
            {
                dlg.InitialDirectory = DialogService.LastOpenFileDir;
            }

            // Show open file dialog box
            var result = dlg.ShowDialog();

            // ShowDialog returns a nullable bool; both null and false count as cancel and leave
            // fileName null.
            if (!(result.GetValueOrDefault()))
            {
                return false;
            }

            fileName = dlg.FileName;

            // The shared last directory is updated only when no preset directory is in use, so a
            // preset never overwrites it.
            if (string.IsNullOrEmpty(mSOpenFileDirectory))
            {
                DialogService.LastOpenFileDir = System.IO.Path.GetDirectoryName(fileName);
            }

            // Paths are compared as exact strings; the settings are written only when a new path
            // is added.
            if (!mSLastUsedFileNames.Contains(fileName))
            {
                mSLastUsedFileNames.Add(fileName);

                SettingsService.SetValue(sLastUsedFilesKey, mSLastUsedFileNames);
            }

            return true;
        }


        /// <summary>
        /// Gets the the current ui state.
        /// ONLY Implemented to version 1
        /// ActiveDocumentIndex then UIWorkflowMode
        /// </summary>
        /// <returns>Required user interface state descriptor</returns>
        public ToolboxUiState GetCurrentState()
        {
            // Dispatcher.Invoke is synchronous, so ret is assigned before the method returns.
            ToolboxUiState ret = null;

            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {

                // IndexOf gives -1 when no document is selected or the selected one is not in the
                // client's list.
                var aDoc = mSClient.Client.Documents.ToList().IndexOf(System.Windows.Application.Current.Dispatcher.Invoke(
                    () => DocumentTree.SelectedDocument));

                // Version 1 state stores just the active document index and the workflow mode.
                Dictionary<object, object> data = new Dictionary<object, object>()
                {
                    {SerializedToolboxUIStateV1.PropName_ActiveDocIndex, aDoc},
                    {SerializedToolboxUIStateV1.PropName_UIWorkflowMode, UiWorkflowType}
                };

                var cell = CommonServiceLocator.ServiceLocator.Current.GetInstance<IMainDataMatrix>().SelectedCell;
                // The result producer and chemical are taken from the matrix cell only when that
                // cell belongs to the selected list; otherwise both are null.
                ret = new ToolboxUiState(1, data)
                {
                    Format = ToolboxUiState.SerializationFormat.Xml,
                    Document = DocumentTree.SelectedDocument,
                    List = DocumentTree.SelectedChemicalList,
                    ResultProducer = cell?.List == DocumentTree.SelectedChemicalList ? cell?.ResultProducer : null,
                    Chemical = cell?.List == DocumentTree.SelectedChemicalList ? cell?.Chemical : null
                };
            });

            return ret;
        }
    }
}
