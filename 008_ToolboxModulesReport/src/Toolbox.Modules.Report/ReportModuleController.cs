/*
 * Drives the report ribbon tab. It builds the commands the ribbon binds to, and when one runs it
 * reads the current document, list or selected data matrix cell, checks that there is something to
 * report, and hands the choice to the report service. Services come through MEF property imports,
 * except the UI state service, which arrives through the importing constructor so that the
 * constructor can subscribe to its workflow change event and create the four fixed commands at
 * once. List and data matrix exports go through menu actions looked up at run time by service
 * locator. The prediction and QMRF reports may first ask a server or service for more data, then
 * loop a single selection dialog until the user picks a valid item or cancels.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using RENDALOR.Localization;
using RENDALOR.Toolbox.CS.Declarations.EndpointTree.Helpers;
using RENDALOR.Toolbox.CS.Declarations.Results;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.GetInfo;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.Remote;
using Toolbox.Client.Declarations.Services;
using Toolbox.General.EndpointTree.Endpoint;
using Toolbox.Infrastructure;
using Toolbox.Infrastructure.Declarations;
using Toolbox.Infrastructure.EndpointSelection;
using Toolbox.Infrastructure.Generic;
using Toolbox.Infrastructure.MenuContexts;
using Toolbox.Infrastructure.Services;
using Toolbox.Infrastructure.SidePanel;
using Toolbox.Infrastructure.Tools;
using Toolbox.Infrastructure.Views;
using Toolbox.Modules.Report.Data;
using Toolbox.Modules.Report.Properties;
using Toolbox.Docking.Client.Services;
using Prism.Commands;

namespace Toolbox.Modules.Report
{
    /// <summary>
    /// Exported to MEF under its own concrete type, so importers ask for ReportModuleController
    /// itself rather than for an interface.
    /// </summary>
    [Export(typeof(ReportModuleController))]
    public class ReportModuleController
    {
        #region Private fields
        /// <summary>
        /// Side panel pane whose visibility follows the workflow type; it is assigned from outside
        /// and may be null, in which case workflow changes leave it alone.
        /// </summary>
        private IPaneItem mAvailableDataToReportPaneItem;
        private IMainDataMatrix mDataMatrix;
        private IToolboxClientService mClientService;
        private IDialogService mDialogService;
        private IToolboxPolicyService mPolicyService;
        private IFactoryEndpointSelection mEndpointSelectionFactory;
        private IReportService mReportService;
        private ICurrentUIStateService mUiStateService;
        private IQsarGapFillingService mQsarService;

        /// <summary>
        ///   Application localization.
        /// </summary>
        private readonly DynamicString mReportTabName;
        #endregion

        #region Public properties

        #region MEF properties

        /// <summary>
        /// Reference to the main Data Matrix controller.
        /// </summary>
        [Import]
        public IMainDataMatrix DataMatrix { get => this.mDataMatrix;
            set => this.mDataMatrix = value;
        }

        /// <summary>
        /// Reference to the Toolbox client service
        /// </summary>
        [Import]
        public IToolboxClientService ClientService { get => this.mClientService;
            set => this.mClientService = value;
        }

        /// <summary>
        /// Reference to the Dialog service
        /// </summary>
        [Import]
        public IDialogService DialogService { get => this.mDialogService;
            set => this.mDialogService = value;
        }

        /// <summary>
        /// Reference to the Policy service.
        /// </summary>
        [Import]
        public IToolboxPolicyService PolicyService { get => this.mPolicyService;
            set => this.mPolicyService = value;
        }

        /// <summary>
        /// Reference to the EndpointSelection Factory
        /// </summary>
        [Import] 
        public IFactoryEndpointSelection EndpointSelectionFactory { get => this.mEndpointSelectionFactory;
            set => this.mEndpointSelectionFactory = value;
        }

        /// <summary>
        /// Reference to the report service.
        /// </summary>
        [Import]
        public IReportService ReportService { get => this.mReportService;
            set => this.mReportService = value;
        }

        /// <summary>
        /// Reference to the UI state service.
        /// </summary>
        public ICurrentUIStateService UiStateService
        {
            // Unlike the neighbouring properties this one carries no Import attribute, so its
            // value comes only from the importing constructor.
            get => this.mUiStateService;
            set => this.mUiStateService = value;
        }

        /// <summary>
        /// Reference to the QSAR gap-filling service.
        /// </summary>
        [Import]
        public IQsarGapFillingService QsarService
        {
            get => mQsarService;
            set => mQsarService = value;
        }
        #endregion

        /// <summary>
        ///   Localized tab name.
        /// </summary>
        public DynamicString ReportTabName => this.mReportTabName;

        #endregion

        #region Constructor

        /// <summary>
        /// MEF calls this constructor before any property import is set, so the body may use only
        /// its argument; the command delegates reach the other services later, when a command runs.
        /// </summary>
        [ImportingConstructor]
        public ReportModuleController(ICurrentUIStateService uiStateService)
        {
            this.mReportTabName = new DynamicString("Ribbon.Tab.Report", Lang.ResourceManager);
            this.UiStateService = uiStateService;

            // Of the two OnWorkflowTypeChanged overloads, only the one taking sender and event
            // args fits the event's handler shape, so that is the one subscribed here.
            uiStateService.WorkflowTypeChanged += OnWorkflowTypeChanged;

            // Commands are created once here and kept in properties, so the ribbon binds to the
            // same instances for the controller's whole life.
            this.CreatePredictionReportCommand = new DelegateCommand(this.CreatePredictionReport);
            this.ExportDataMatrixCommand = new DelegateCommand(this.ExportDataMatrix);
            this.CreateChemicalCategoryReportCommand = new DelegateCommand(this.CreateChemicalCategoryReport);
            this.CreateQmrfReportCommand = new DelegateCommand(this.CreateQmrfReport);
        }

        #endregion

        #region Public Properties

        /// <summary>
        ///   SidePanel panel for data selection.
        /// </summary>
        public IPaneItem AvailableDataToReportPaneItem
        {
            get => this.mAvailableDataToReportPaneItem;
            set => this.mAvailableDataToReportPaneItem = value;
        }

        #endregion

        #region Private - Event handlers

        /// <summary>
        /// Wokflow changed
        /// </summary>
        private void OnWorkflowTypeChanged(object sender, UIWorkflowTypeChangedEventArgs e)
        {
        }

        /// <summary>
        /// Shows the data pane only for the Prediction and TAssessment workflows and hides it for
        /// every other type; returns early while no pane has been assigned.
        /// </summary>
        private void OnWorkflowTypeChanged(UIWorkflowType uiWorkflowType)
        {
            if (this.AvailableDataToReportPaneItem == null)
                return;

            this.AvailableDataToReportPaneItem.Visible = uiWorkflowType == UIWorkflowType.Prediction ||
                                                         uiWorkflowType == UIWorkflowType.TAssessment;
        }

        #endregion

        #region Ribbon commands

       #region Export menu

        /// <summary>
        /// Exports Data Matrix content into SMILES, SDF or CAS file.
        /// </summary>
        /// <param name="exportType">Type of the list (SDF, SMILES, CAS) to be exported.</param>
        internal ICommand CreateExportCommand(ExportType exportType)
        {
            // Each call returns a new command whose lambda captures exportType; for example
            // CreateExportCommand(ExportType.CAS) produces a command that runs the CAS branch
            // below.
            return new DelegateCommand(() => this.InvokeDataMatrixMenuAction(exportType));
        }

        /// <summary>
        /// Invoke a menu action related to the Data Matrix with <see cref="IMainDataMatrix"/>.
        /// </summary>
        /// <param name="exportType">Type of the list (SDF, SMILES, CAS) to be exported.</param>
        private void InvokeDataMatrixMenuAction(ExportType exportType)
        {
            // Both services are looked up from the service locator on every run rather than read
            // from the imported fields.
            var uiStateService = CommonServiceLocator.ServiceLocator.Current.GetInstance<ICurrentUIStateService>();
            var menuService = CommonServiceLocator.ServiceLocator.Current.GetInstance<IToolboxMenuService>();

            ToolboxUiState uiState = uiStateService.GetCurrentState();

            // SMI and SDF act on the current chemical list with the action key "SMI" or "SDF" and
            // return; CAS and DataMatrix fall through to the cell context below; any other export
            // type does nothing.
            switch (exportType)
            {
                case ExportType.SMI:
                case ExportType.SDF: 
                    menuService.InvokeMenuAction<IChemicalList>(uiState.List, exportType == ExportType.SMI ? "SMI" : "SDF");
                    return;
                case ExportType.CAS:
                case ExportType.DataMatrix:
                    break;
                default:
                    return;
            }

            // Wraps the current document and list in a data matrix cell context, and the menu
            // action is picked by its translated name, CASListExport or DataMatrixExport.
            var context = new DM_TreeCellContext(new DataMatrixCell(false, uiState.Document, uiState.List, null, null, null));
            menuService.InvokeMenuAction(context,
                exportType == ExportType.CAS ? Lang.ResourceManager.Translate("CASListExport") : Lang.ResourceManager.Translate("DataMatrixExport"));
        }

        /// <summary>
        /// Exports the data matrix container to the user selected file.
        /// </summary>
        public static void ExportDataMatrix(ToolboxUiState currentUiState, IDialogService dialogService, IReportService reportService)
        {
            // Static so it can run with any UI state and services; the instance overload below
            // passes the controller's own.
            IDocument currentDocument = currentUiState.Document;
            IChemicalList currentList = currentUiState.List;

            // A null list means nothing is selected, and a list that is itself the document means
            // the whole document is selected; both cases show a message and export nothing.
            if (currentList == null || currentList is IDocument)
            {
                dialogService.ShowMessage(Lang.ResourceManager.Translate("MessageBox.Report.NoListToExport"), Lang.ResourceManager.Translate("Ribbon.Tab.Report"));
                return;
            }

            // Passes both the list and its document to the report service, which performs the
            // export.
            reportService.ReportDataMatrix(currentList, currentDocument);
        }

        /// <inheritdoc cref="ExportDataMatrix"/> using controller members.
        private void ExportDataMatrix()
        {
            ExportDataMatrix(this.UiStateService.GetCurrentState(), this.DialogService, ReportService);
        }
        #endregion

        #region Report

        /// <summary>
        /// Asynchronously creates the report for a prediction from the selected data matrix cell.
        /// </summary>
        private async void CreatePredictionReport()
        {
            // Requires a selected data matrix cell; without one, a message is shown and nothing
            // else happens.
            var selectedCell = mDataMatrix.SelectedCell;
            if (selectedCell == null)
            {
                DialogService.ShowMessage(Lang.ResourceManager.Translate("MessageBox.Report.NoSelectedCell"), ReportTabName.DisplayText);
                return;
            }

            // A null result means the cell held no prediction or the user cancelled the choice;
            // either way no report is made.
            ToolboxDataPointResult dataPointResult = await SelectPredictionFromCell(selectedCell);
            if (dataPointResult == null)
                return;

            // Because the method is async void, an exception from either await is raised on the
            // captured synchronization context rather than returned to the command.
            await this.ReportService.ReportPredictionAsync(dataPointResult, selectedCell.Chemical, selectedCell.ResultProducer);
        }

        /// <summary>
        /// Asynchronously invokes a task for selecting a prediction from a cell in the data matrix.
        /// </summary>
        /// <param name="selectedCell">Selected table cell for predicitons</param>
        /// <returns>Selected prediciton data</returns>
        private async Task<ToolboxDataPointResult> SelectPredictionFromCell(DataMatrixCell selectedCell)
        {
            IChemicalList list = selectedCell.List;
            // The document is read through the cell's list, so the cell must carry a non-null
            // list.
            IDocument document = selectedCell.List.Document;

            List<ToolboxDataPointResult> predictions = DataMatrixTools.GetPredictionsFromSelectedCell(selectedCell);

            // Zero predictions shows a message and returns null; exactly one is returned at once
            // with no server call; two or more need server texts and a user choice.
            switch (predictions.Count)
            {
                case 0:
                    DialogService.ShowMessage(Lang.ResourceManager.Translate("MessageBox.Report.NoPredictionInCell"), ReportTabName.DisplayText);
                    return null;
                case 1:
                    return predictions[0];
                default:
                    // Sends the data ids of the predictions, in the order of the predictions list,
                    // together with the document and list ids, so the server can return a text for
                    // each.
                    var apiParameters = new GetPredictionsTextsAPIParameters(
                        predictions.Select(p => p.DataId).ToList(),
                        document.Id,
                        list.Id);

                    var outputAPIResult = await ClientService.Client.ExecuteSessionActionAsync<
                        GetPredictionsTextsAPIParameters,
                        GetPredictionsTextsAPIResult>(
                        apiParameters.GetMethodName(),
                        document,
                        list,
                        apiParameters);

                    // The texts are taken to line up with the predictions list, text k describing
                    // predictions[k]; with three predictions and the second text chosen, IndexOf
                    // gives 1 and predictions[1] is returned.
                    List<string> predictionTexts = outputAPIResult.PredictionTexts;
                    object predictionText = null;
                    int predictionIndex;

                    // predictionText is passed by ref, so the value from the previous round is
                    // handed back to the dialog on the next pass.
                    do
                    {
                        // A false return means the user cancelled, and the whole selection ends
                        // with null.
                        if (!DialogService.SelectOne(
                                Lang.ResourceManager.Translate("SelectPredictionDialog.Message"),
                                "SingleSelection_List",
                                predictionTexts,
                                ref predictionText))
                        {
                            return null;
                        }

                        // IndexOf gives -1 when nothing in the list was chosen, and the first
                        // match when two texts are equal, so duplicate texts map to the earlier
                        // prediction.
                        predictionIndex = predictionTexts.IndexOf((string)predictionText);

                        // On -1 a message is shown and the dialog reopens, so the loop ends only
                        // with a valid index or a cancel.
                        if (predictionIndex < 0)
                        {
                            DialogService.ShowMessage(Lang.ResourceManager.Translate("MessageBox.Report.NoPredictionSelected"), ReportTabName.DisplayText);
                        }
                    }
                    while (predictionIndex < 0);

                    return predictions[predictionIndex];
            }
        }

        #region Create Qmrf Report

        /// <summary>
        ///   If current list exist create the chemical category report.
        /// </summary>
        private void CreateChemicalCategoryReport()
        {
            ToolboxUiState currentUiState = this.UiStateService.GetCurrentState();

            IDocument document = currentUiState.Document;
            IChemicalList list = currentUiState.List;

            // Same rule as the data matrix export: no list, or the whole document selected, shows
            // a message instead of a report.
            if (list == null || list is IDocument) //Nothinh is selected in data martix
            {
                this.DialogService.ShowMessage(Lang.ResourceManager.Translate("MessageBox.Report.NoListToReport"), this.ReportTabName.DisplayText);
                return;
            }

            //No target endpoint
            if (list.TargetEndpoint?.Producer == null)
            {
                this.DialogService.ShowMessage(Lang.ResourceManager.Translate("MessageBox.Report.CCRF.NoTargetEndpoint"), this.ReportTabName.DisplayText);
                return;
            }

            this.ReportService.ReportCcrf(list, document);
        }

        /// <summary>
        /// Opens window wit list of QSARs which can be reported into QMRF.
        /// </summary>
        private async void CreateQmrfReport()
        {
            // The selected cell may be null; then every QSAR is offered with no endpoint
            // filtering.
            var dataCell = this.DataMatrix.SelectedCell;
            var selection = new ConcurrentBag<QmrfReportSelection>();
            object selectedObject = null;
            // The QSARs are copied in caption order, and each one's index in this list is kept as
            // its Number so the later sort can restore caption order.
            var qsars = new List<QsarToolboxObjectInfo>(ClientService.Client.Qsars.OrderBy(q => q.Caption));

            if (dataCell != null)
            {
                var type = dataCell.ResultProducer as ITreeNodePredefinedEndpoint;
                if (type != null)
                {
                    // The match runs for each QSAR in parallel and hits go into the ConcurrentBag,
                    // whose order is not fixed, which is why candidates are sorted by Number
                    // later.
                    Parallel.For(0, qsars.Count, i =>
                    {
                        var match = EndpointMatchHelper.HardPathsMatch(
                            type.RigidPath,
                            qsars[i].Position.RigidPath);

                        // For a predefined endpoint, a QSAR qualifies when its rigid path equals
                        // the cell's or is a hard-path descendant of it.
                        if (match == EndpointPathMatchResult.SamePath ||
                            match == EndpointPathMatchResult.HardPathDescendant)
                            selection.Add(new QmrfReportSelection(qsars[i], i));
                    });

                    if (selection.Count == 0)
                    {
                        DialogService.ShowMessage(Lang.ResourceManager.Translate("QSARsMissing"), Lang.ResourceManager.Translate("NoQSARs"));
                        return;
                    }
                }
                else
                {
                    // If the producer is neither predefined nor flexible, no QSAR is added and no
                    // message is shown here.
                    var flexibleEndpointType = dataCell.ResultProducer as ITreeNodeFlexibleEndpoint;

                    if (flexibleEndpointType != null)
                    {
                        Parallel.For(0, qsars.Count,
                            i =>
                            {
                                EndpointPathMatchResult match = EndpointMatchHelper.Match(
                                    flexibleEndpointType,
                                    qsars[i].Position,
                                    out int matchLength);

                                // && binds tighter than ||, so a QSAR qualifies on SamePath, or on
                                // RigidDescendant when the match runs deeper than the endpoint's
                                // rigid path; with a rigid path of 3 entries, a matchLength of 4
                                // qualifies and 3 does not.
                                if (match == EndpointPathMatchResult.SamePath ||
                                    match == EndpointPathMatchResult.RigidDescendant &&
                                    matchLength > flexibleEndpointType.RigidPath.Count)
                                    selection.Add(new QmrfReportSelection(qsars[i], i));
                            });

                        if (selection.Count == 0)
                        {
                            DialogService.ShowMessage(Lang.ResourceManager.Translate("QSARsMissing"), Lang.ResourceManager.Translate("NoQSARs"));
                            return;
                        }
                    }
                }
            }
            else
            {
                // Without a selected cell every QSAR is added, each keeping its caption-order
                // index as Number.
                for (var i = 0; i < qsars.Count; i++)
                {
                    selection.Add(new QmrfReportSelection(qsars[i], i));
                }
            }

            IEnumerable<QmrfReportSelection> sel2Select;

            if (dataCell != null)
            {
                // With a cell, the gap-filling service narrows the candidates further, and its
                // results are matched back to the candidates by Guid through a HashSet.
                var relevantQsarsList = await QsarService.SelectRelevantQsars(selection.Select(q => q.Qsar));
                var relevantQsarIds = new HashSet<Guid>(relevantQsarsList.Select(q => q.Guid));

                sel2Select = selection.Where(q => relevantQsarIds.Contains(q.Qsar.Guid));
            }
            else
            {
                sel2Select = selection;
            }

            // ToList fixes the filtered sequence once, sorted back into caption order.
            var selection2Select = sel2Select.OrderBy(q => q.Number).ToList();

            // When some QSARs were filtered out, Numbers are rewritten as 1 to n in order; for
            // example, of ten QSARs, candidates numbered 2, 5 and 7 become 1, 2 and 3. When the
            // count equals the total, the Numbers stay as set above.
            if (selection2Select.Count != qsars.Count)
            {
                for (int i = 0; i < selection2Select.Count; i++)
                {
                    selection2Select[i].Number = i + 1;
                }
            }

            // The dialog repeats until the user either cancels, which ends the method without a
            // report, or picks an object.
            do
            {
                if (!DialogService.SelectOne(Lang.ResourceManager.Translate("QmrfSelectDialog.Title"),
                        "SingleSelection_List",
                        selection2Select,
                        ref selectedObject))
                {
                    return;
                }

                if (selectedObject == null)
                {
                    // The message is sent through the application dispatcher with Invoke, so it
                    // runs on the UI thread after the await above.
                    Application.Current.Dispatcher.Invoke(() => DialogService.ShowMessage(Lang.ResourceManager.Translate("SelectQSARReport"), Lang.ResourceManager.Translate("QSAR")));
                }
            }
            while (selectedObject == null);

            // Only the chosen QSAR's Guid reaches the report service.
            ReportService.ReportQmrf(((QmrfReportSelection)selectedObject).Qsar.Guid);
        }

        #endregion
       #endregion
        #endregion

        #region Commands

        /// <summary>
        /// Create prediction report.
        /// </summary>
        /// <remarks>Do not create dynamically because registration fail.</remarks>
        public DelegateCommand CreatePredictionReportCommand { get; set; } = null!;

        /// <summary>
        /// Export data matrix command.
        /// </summary>
        /// <remarks>Do not create dynamically because registration fail.</remarks>
        public DelegateCommand ExportDataMatrixCommand { get; set; } = null!;

        /// <summary>
        /// Create chemical category report command.
        /// </summary>
        public DelegateCommand CreateChemicalCategoryReportCommand { get; set; } = null!;

        /// <summary>
        /// Create qmrf report command.
        /// </summary>
        public DelegateCommand CreateQmrfReportCommand { get; set; } = null!;

        #endregion
    }
}
