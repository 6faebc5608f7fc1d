using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using RENDALOR.Controls;
using RENDALOR.Localization;
using RENDALOR.StructureMap2;
using RENDALOR.UI.WPF.Tools.Commands;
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
using Toolbox.Infrastructure.Events;
using Toolbox.Infrastructure.MenuContexts;
using Toolbox.Infrastructure.Services;
using Toolbox.Infrastructure.Views;
using Toolbox.Modules.Input.Declarations;
using Toolbox.Modules.Input.Dialogs.Document;
using Toolbox.Modules.Input.Properties;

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
        static readonly string sManualServiceUrlsKey;
        readonly string mSdFileFilter = "Toolbox documents (*.tb4)|*.tb4";

        bool mSFlipVertical = false,
            mSFlipHorizontal = false;

        private string mSManualServiceBaseUrl = null,
            mSManualServiceTransferUrl = null,
            mSManualServiceSearchUrl = null;

        private UIWorkflowType mSCurrentWorkflowMode;


        IToolboxSettingsService mSSettingsService;
        IToolboxClientService mSClient;
        IChemicalList _selectedDocumentList;
        readonly List<string> mSEditedFileNames = new List<string>();
        EventHandler<UIWorkflowTypeChangedEventArgs> mSWorkflowTypeChanged;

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
            DefineSourceType();
            InitializeService(client, eventAggregator, integrationSvr);
            InitializeCommandInvokeService(invokeCommandService);
        }

        private void InitializeCommandInvokeService(IToolboxCommandInvokeService service)
        {
            CommandInvokeService = service;

            service.Register(
                ToolboxConstants.IC_ShowSimpleColorLegend,
                new ParameterCommand(ShowSimpleGradientMapLegend));

            service.Register(
                ToolboxConstants.IC_ShowFullColorLegend,
                new ParameterCommand(ShowFullGradientMapLegend));

            service.Register(
                ToolboxConstants.IC_QueryToolEx,
                new ParameterCommand(ShowQueryToolEx));

            service.Register(
                ToolboxConstants.IC_SaveWork,
                new ParameterCommand(OnSaveWork));

            service.Register(
                ToolboxConstants.IC_EditComposition,
                new ParameterCommand(OnEditComposition));
        }

        private void ShowQueryToolEx(object obj)
        {
            var arg = obj as InvokeQueryToolArgs;

            if (arg.List == null)
            {
                arg.List = DocumentTree.SelectedChemicalList;
            }

#pragma warning disable 4014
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
            mSClient.Client.UiSelectDataSource = UiSelectDataSource;
            mSClient.Client.UiSelectFromDataSource = UiSelectFromDataSource;
            mSClient.Client.UiSetLoadingTaskIndeterminate = UiSetLoadingTaskIndeterminate;
            mSClient.Client.UiSetLoadingTaskTerminated = UiSetLoadingTaskTerminated;
            mSClient.Client.UiSelectSubstances = UiSelectSubstances;
            mSClient.Client.UiSelectFromList = UiSelectFromList;
            mSClient.Client.UiGetQueryToolSearchGraph = UiGetQueryToolSearchGraph;

            NewDocumentCommand = new DelegateCommand(NewDocument);
            CloseDocumentCommand = new ParameterCommand(DocumentTree_OnCloseDocument);
            SaveDocumentCommand = new ParameterCommand(DocumentTree_OnSaveDocument);
            OpenDocumentCommand = new DelegateCommand(OpenDocument);
            SearchByCASCommand = new DelegateCommand(SearchByCAS);
            SearchByCustomIdCommand = new DelegateCommand(SearchByCustomIdAsync);
            SearchByIUCLIDIdCommand = new DelegateCommand(SearchByIUCLIDIdAsync);
            SearchByNameCommand = new DelegateCommand(SearchByName);
            SearchByStructureCommand = new DelegateCommand(SearchByStructure);
            SearchBySubstructureCommand = new DelegateCommand(SearchBySubstructure);
            OpenFileCommand = new DelegateCommand(OpenFile);
            OpenDataBaseCommand = new DelegateCommand(OpenDataBase);
            OpenInventoryCommand = new DelegateCommand(OpenInventory);
            OpenMetaboliteDatabaseCommand = new DelegateCommand(OpenMetaboliteList);
            SelectFromDatabaseCommand = new DelegateCommand(SelectFromDatabase);
            SelectFromMetaboliteDatabaseCommand = new DelegateCommand(SelectFromMetaboliteList);
            SelectFromInventoryCommand = new DelegateCommand(SelectFromInventory);
            InterruptCurrentTaskCommand = new DelegateCommand(InterruptCurrentTask);
            InputMixtureCommand = new DelegateCommand(InputMixture);
            SelectTargetEndpointCommand = new ParameterCommand(SelectTargetEndpoint);
            QuerySearchCommand = new DelegateCommand(QuerySearch);
            IUCLIDSimpleSearchCommand = new DelegateCommand(IucLidSimpleSearch);
            IUCLIDAdvancedSearchCommand = new DelegateCommand(IucLidAdvancedSearch);
            SelectFromFileCommand = new DelegateCommand(SelectFromFile);
            SelectFromLastUsedFilesCommand = new DelegateCommand(SelectFromLastUsedFiles);
            SelectFromLastUsedChemicalsCommand = new DelegateCommand(SelectFromLastUsedChemicals);
            SelectFromExampleFolderCommand = new DelegateCommand(SelectFromExampleFolder);
            UndoCommand = new DelegateCommand(Undo);
            RedoCommand = new DelegateCommand(Redo);
            AboutCommand = new DelegateCommand(About);

            integrationSvr.Ribbon.ExtraPanels.AddActionButton(InterruptCurrentTaskCommand, "Interrupt", "Stop", new DynamicString("ActionButton.Stop", Lang.ResourceManager), new DynamicString("ActionButton.Stop.Tooltip", Lang.ResourceManager));

            EventAggregator.GetEvent<DocumentTreeSelectedChemicalListChangedEvent>().Subscribe(DocumentTree_OnSelectedDocumentChanged);
        }

        private void UiSetLoadingTaskTerminated(string message)
        {
            ProgressPanel.SetIndeterminate(message, false, onlyTaskOfClickedDocument: false);
        }

        private void UiSetLoadingTaskIndeterminate(string message)
        {
            ProgressPanel.SetIndeterminate(message, true, onlyTaskOfClickedDocument: false);
        }

        string SuggestedDocumentNameFormat
        {
            get
            {
                string defaultNameFormat = Properties.Lang.ResourceManager.Translate("Ribbon.Tab.Input.Group.Button.New.Format.SuggestedName");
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
            var documentNames = mSClient.Client.Documents.Select(d => d.Name).ToList();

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
            name = null;
            mode = StereoMode.IgnoreStereo;

            int newNameCounter = this.CreateNewSuggestedDocumentName();
            var dialog = new DefineNewDocumentDialog(SuggestedDocumentNameFormat.SafeFormat(newNameCounter));

            if (DialogService.ShowDialog(dialog, WindowStartupLocation.CenterOwner))
            {
                name = dialog.DesiredName;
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
            var dialog = new SearchByCasDialog(document);
            var res = DialogService.ShowDialog(dialog);

            return new UISearchResult(res, dialog.Results?.Select(r => r.Substance));
        }

        private async Task<UISearchResult> UiCustomIdSearchDialog(IDocument document)
        {
            var dialog = new SearchByCustomIdentifier(document);
            var res = DialogService.ShowDialog(dialog);

            return new UISearchResult(res, dialog.Results?.Select(r => r.Substance));
        }

        private async Task<UISearchResult> UiIucLidSearchDialog(IDocument document)
        {
            var dialog = new SearchByIUCLIDIdentifier(document);
            var res = DialogService.ShowDialog(dialog);

            return new UISearchResult(res, dialog.Results?.Select(r => r.Substance));
        }


        /// <summary>
        /// Uis the SMILES search.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <returns></returns>
        private async Task<UISearchResult> UiSmilesSearchDialog(IDocument document)
        {
            var dialog = new SearchByStructureDialogNew(document);
            var res = DialogService.ShowDialog(dialog);

            return new UISearchResult(res, dialog.SelectedSubstances);
        }

        /// <summary>
        /// Uis the smarts search.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <returns></returns>
        private async Task<UISearchResult> UiSmartsSearchDialog(IDocument document)
        {
            var dialog = new SearchBySubstructureDialog(document);
            var res = DialogService.ShowDialog(dialog);

            return new UISearchResult(res, dialog.SelectedSubstances);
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
            var mvm = new ChemicalListExplorerViewModel(document, list, chemStatuses);
            var mdv = new ChemicalListExplorerView();

            mvm.IsAutoSelected = autoSelected;
            mvm.IsAutoSelectedHasIUCLIDIdOnly = true;
            mdv.DataContext = mvm;

            mdv.Title = dialogCaption;
            mdv.PreferedChemicalListViewAirspaceMode = 1;

            var res = DialogService.ShowDialog(mdv);

            return new UISearchResult(res);
        }

        /// <summary>
        /// ShowSubstanceSearchDialog.
        /// </summary>
        /// <param name="document"> Target document.</param>
        /// <param name="mode"></param>
        private async Task<UISearchResult> UiSubstanceSearchDialog(IDocument document, DefineSubstanceMode mode = DefineSubstanceMode.Default)
        {
            var dialog = new Dialogs.Substance.SearchAndDefineDialog(document);

            dialog.Mixture = EnableMixtures
                ? this.GetMixtureFromChemical(document.SelectedChemical)
                : new Mixture();


            switch (mode)
            {
                case DefineSubstanceMode.Default 
                    when document.SelectedChemicalList?.SelectedChemicalIndex == -1 
                            || document.SelectedChemicalList?.Count == 0 :
                {
                        dialog.SearchMode = Dialogs.Substance.SubstanceSearchMode.Search;
                        break;
                }
                default:
                {
                        dialog.SearchMode = Dialogs.Substance.SubstanceSearchMode.Define;
                        dialog.EnableEditSearchId = true;
                        break;
                    }
            }

            List<UiSearchResultItem> results = null;

            if (DialogService.ShowDialog(dialog))
            {
                results = dialog.Results?.Select(r => r.ToUiSearchResultItem()).ToList();
            }

            var list = new UISearchResult(dialog.Result, results);

            return list;
        }

        private Mixture GetMixtureFromChemical(IChemical result)
        {
            if (result != null)
            {
                var sessionApi = StructureMapContainer.Container.GetInstance<ISessionApi>();
                var request = new RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.GetInfo.GetSubstanceInfoParameters(result,
                    new RENDALOR.Toolbox.CS.Declarations.Session.TaskCondition(result.Document.StereoMode));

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
            var dialog = new Dialogs.Name.SearchAndDefineDialog(document);

            dialog.Mixture = EnableMixtures 
                ? GetMixtureFromChemical(document.SelectedChemical)
                : new Mixture();

            var res = DialogService.ShowDialog(dialog);

            return new UISearchResult(res, dialog.Results?.Select(r => r.ToUiSearchResultItem()));
        }


        private async Task<UISearchResult> UiSelectFromDataSource(IDocument document, SubstanceSourceType sourceType)
        {
            var uiResult = await Input.InputModuleController.SelectListFromDataSourceAsync(document, sourceType, DialogService, mSClient);

            bool mustSelect = true;

            var list = uiResult.Item1;
            var listName = uiResult.Item2 == null ? Input.Properties.Lang.CommonSubstancesList : uiResult.Item2;

            if (list == null)
            {
                mustSelect = false;

                switch (DialogService.ShowDialog(new ChemicalListSourceErrorDialog(LoadFromSourceError.DataSourceNotAvailable)
                {
                    Owner = Application.Current.MainWindow
                }))
                {
                    case true:
                        return await this.SelectListFromDataSourceInternalAsync(document, sourceType, DialogService, mSClient);

                    default:
                        return new UISearchResult(false);
                }
            }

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
            if (mSManualServiceBaseUrl != null)
            {
                fileName = mSManualServiceBaseUrl;
                return true;
            }

            fileName = null;

            var dlg = new OpenFileDialog();
            dlg.Filter = @"All supported formats|*.smi;*.sdf;*.mol;*.txt|SMILES files|*.smi|SDF files|*.sdf|MOL files|*.mol|Text files|*.txt";
            dlg.CheckPathExists = true;

            if (!string.IsNullOrEmpty(mSManualServiceTransferUrl))
            {
                dlg.InitialDirectory = mSManualServiceTransferUrl;
            }
            else
            {
                dlg.InitialDirectory = DialogService.LastOpenFileDir;
            }

            // Show open file dialog box
            var result = dlg.ShowDialog();

            if (!(result.GetValueOrDefault()))
            {
                return false;
            }

            fileName = dlg.FileName;

            if (string.IsNullOrEmpty(mSManualServiceTransferUrl))
            {
                DialogService.LastOpenFileDir = System.IO.Path.GetDirectoryName(fileName);
            }

            if (!mSEditedFileNames.Contains(fileName))
            {
                mSEditedFileNames.Add(fileName);

                SettingsService.SetValue(sManualServiceUrlsKey, mSEditedFileNames);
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
            ToolboxUiState ret = null;

            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {

                var aDoc = mSClient.Client.Documents.IndexOf(System.Windows.Application.Current.Dispatcher.Invoke(
                    DocumentTree_GetMostCurrentChemicalListDocument));

                Dictionary<object, object> data = new Dictionary<object, object>()
                {
                    {SerializedToolboxUIStateV1.PropName_ActiveDocIndex, aDoc},
                    {SerializedToolboxUIStateV1.PropName_UIWorkflowMode, (this as IInputModuleController).ClientWorkflowMode}
                };

                ret = new ToolboxUiState(1, data)
                {
                    Format = ToolboxUiState.SerializationFormat.Xml
                };
            });

            return ret;
        }
    }
}
