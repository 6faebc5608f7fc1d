using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

using CommonServiceLocator;

using RENDALOR.Localization;
using RENDALOR.StructureMap2;
using RENDALOR.Toolbox.CS.Declarations.GapFilling;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.History;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Options;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Views;
using RENDALOR.UI.WPF.Tools.Commands;
using RENDALOR.UoM.Interfaces;

using Microsoft.Extensions.DependencyInjection;

using Prism.Events;
using Prism.Modularity;

using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.GapFilling;
using Toolbox.Client.Declarations.Services;
using Toolbox.Docking.Client.Services;
using Toolbox.General.Predictions;
using Toolbox.Infrastructure.Events;
using Toolbox.Infrastructure.Services;
using Toolbox.UI.WP.GapFilling.Common;
using Toolbox.UI.WPF.Controls.GapFilling.Charts;
using Toolbox.UI.WPF.Controls.GapFilling.Custom_EventArgs;
using Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing;
using Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.CustomEventArgs;
using Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.Models;
using Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.ViewModels;
using Toolbox.UI.WPF.Controls.GapFilling.Models;
using Toolbox.UI.WPF.Controls.GapFilling.Models.GapFillingModels;
using Toolbox.UI.WPF.Controls.GapFilling.Properties;
using Toolbox.UI.WPF.Controls.GapFilling.ViewModels.Options;

namespace Toolbox.UI.WPF.Controls.GapFilling.ViewModels
{
#pragma warning disable SA1402
#pragma warning disable SA1649

    /// <summary>
    /// View model for the menu and layout of the gap filling process.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(GapFillingSessionControlViewModel))]
    public partial class GapFillingSessionControlViewModel : ViewModelBase
    {
        /// <summary>
        /// Event will be issued if the model requests data export.
        /// </summary>
        public EventHandler<ExportTypeEventArgs> ExportRequested = (sender, e) => { };

        /// <summary>
        /// This event gets invoked if a new view or other major update to the state is created.
        /// </summary>
        public EventHandler<GapFillViewsEventArg> InvalidateViews = (sender, e) => { };

        /// <summary>
        /// last history state from measured data manipulation
        /// </summary>
        public GFStateHistoryItem LastGfHistoryItem = null;

        /// <summary>
        /// Event if the outliers for the view should be marked.
        /// </summary>
        public event EventHandler MarkOutliersRequested = (sender, e) => { };

        /// <summary>
        /// The event gets invoked if the options should get exported.
        /// </summary>
        public event EventHandler<OptionsExportEventArgs> OptionsExport = (sender, e) => { };

        /// <summary>
        /// This event gets invoked if the backend service, suggests a new prediction approach. E.g. Read-Across to Trend-Analysis.
        /// </summary>
        public event EventHandler<GapFillingApproachEventArgs> ChangeApproachRequested = (sender, e) => { };

        /// <summary>
        /// Raised if the subcategorization is requested.
        /// </summary>
        public event EventHandler SubcategorizeRequested = (sender, e) => { };

        /// <summary>
        /// Raised if the SetAxisRangesActive property of the control changes.
        /// Argument true if the setting is active.
        /// </summary>
        public event EventHandler<BooleanControlArgs> SetAxisRangesActiveChanged = (sender, e) => { };

        /// <summary>
        /// The collection of the client view models.
        /// </summary>
        private OptionsModulesLoader optionsModuleLoader;

        /// <summary>
        /// The observable collection.
        /// </summary>
        private ObservableCollection<Descriptor> allDescriptors;

        /// <summary>
        /// Custom acceptprediction text.
        /// </summary>
        private string acceptPredictionText;

        /// <summary>
        /// The service for ask questions and show messages.
        /// </summary>
        private IDialogService dialogService;

        /// <summary>
        /// This event gets raised, if the model needs data for the data point list.
        /// </summary>
        public event EventHandler<CollectDataEventArgs> CollectDataRequested = (sender, e) => { };

        /// <summary>
        /// Event is raised if the data point of this chemical should be manual removed.
        /// </summary>
        public event EventHandler InvertMarkedPointsRequested = (sender, e) => { };

        /// <summary>
        /// Event is raised if the model wants to mark all chemicals based WS.
        /// </summary>
        public event EventHandler<MarkByWsEventArgs> MarkByWsRequested = (sender, e) => { };

        /// <summary>
        /// The event will be raised if the datapoints should be filtered.
        /// </summary>
        public event EventHandler<ChemicalListDataPointEventArgs> FilterDataRequested = (sender, e) => { };

        /// <summary>
        /// The event gets raised if the chemical is loaded.
        /// </summary>
        public event EventHandler<ChemicalListEventArgs> ChemicalListLoaded = (sender, e) => { };

        /// <summary>
        /// The composition container.
        /// </summary>
        private CompositionContainer compositionContainer;

        /// <summary>
        /// The event aggregater.
        /// </summary>
        private IEventAggregator eventAggregator;

        /// <summary>
        /// The client service.
        /// </summary>
        private IToolboxClientService clientService;

        /// <summary>
        /// The services to get the options nodes for both, the client and server.
        /// </summary>
        private IExecuteOptionsService optionsService;

        /// <summary>
        /// Syncronisierungsobjekt.
        /// </summary>
        private readonly object syncObject = new object();

        /// <summary>
        /// The descriptors of the last calculation solution find task. Needed to find out, if the task gets restarted, because of the same, or another descriptors.
        /// </summary>
        private Tuple<string, string> previousDescriptorX;

        /// <summary>
        /// The descriptors of the last calculation solution find task. Needed to find out, if the task gets restarted, because of the same, or another descriptors.
        /// </summary>
        private Tuple<string, string> previousDescriptorY;

        /// <summary>
        /// The _is faded.
        /// </summary>
        private bool mIsFaded;

        /// <summary>
        /// Bool for is Control Visible.
        /// </summary>
        private bool isControlVisible;

        /// <summary>
        /// The _is expanded.
        /// </summary>
        private bool mIsExpanded;

        /// <summary>
        /// True if the state is available.
        /// </summary>
        private bool stateAvailable;

        /// <summary>
        /// True if the chemical list has a prediction.
        /// </summary>
        private bool hasPrediction;

        /// <summary>
        /// The gap fill state list.
        /// </summary>
        private IGapFillingStateList gapFillStateList;

        /// <summary>
        /// The accept prediction command.
        /// </summary>
        private ActionCommand mAcceptPredictionCommand;

        /// <summary>
        /// The render view command.
        /// </summary>
        private ICommand renderViewCommand;

        /// <summary>
        /// The _active view.
        /// </summary>
        private GapFillingView mActiveView;

        /// <summary>
        /// All views to browse.
        /// </summary>
        private ObservableCollection<GapFillingView> views;

        /// <summary>
        /// The cartesian graph view.
        /// </summary>
        private ViewControl mActiveModel;

        /// <summary>
        /// The _active option's subtree.
        /// </summary>
        private OptionNode mCurrentSubtree;

        /// <summary>
        /// The options node.
        /// </summary>
        private ObservableCollection<OptionNode> options;

        /// <summary>
        /// The active descriptors.
        /// </summary>
        private ObservableCollection<Descriptor> activeDescriptors;

        /// <summary>
        /// The selected descriptor in X.
        /// </summary>
        private Descriptor mSelectedDescriptorX;

        /// <summary>
        /// The selected descriptors in Y.
        /// </summary>
        private Descriptor mSelectedDescriptorY;

        /// <summary>
        /// The x axis from the Model.
        /// </summary>
        private ViewAxis activeXAxis;

        /// <summary>
        /// The y axis from the Model.
        /// </summary>
        private ViewAxis activeYAxis;

        /// <summary>
        /// Initializes a new instance of the <see cref="GapFillingSessionControlViewModel"/> class.
        /// </summary>
        public GapFillingSessionControlViewModel()
        {
            // The button text comes from the localized resources.
            this.AcceptPredictionText = Lang.ResourceManager.Translate("GapFillingSessionControlAcceptPrediction");
        }

        /// <summary>
        /// Fires OnPropertyChanged "ActiveXAxis", when only ChartView is shown (in this case Model is null).
        /// </summary>
        public ViewAxis ActiveXAxis
        {
            get
            {
                return this.activeXAxis;
            }

            set
            {
                this.activeXAxis = value;
                this.OnPropertyChanged("ActiveXAxis");
            }
        }

        /// <summary>
        /// Fires OnPropertyChanged "ActiveYAxis", when only ChartView is shown (in this case Model is null).
        /// </summary>
        public ViewAxis ActiveYAxis
        {
            get
            {
                return this.activeYAxis;
            }

            set
            {
                this.activeYAxis = value;
                this.OnPropertyChanged("ActiveYAxis");
            }
        }
        /// <summary>
        /// True if settings for custom ranges in the model are active.
        /// </summary>
        [Synchronized]
        public bool AxisRangesIsActive
        {
            get
            {
                return this.mAxisRangesIsActive;
            }

            set
            {
                this.mAxisRangesIsActive = value;
                this.OnPropertyChanged("AxisRangesIsActive");
                // The event is raised on every assignment, even when the value does not change.
                this.SetAxisRangesActiveChanged.Invoke(this, new BooleanControlArgs(value));
            }
        }

        /// <summary>
        /// The _axis ranges is active.
        /// </summary>
        private bool mAxisRangesIsActive;

        #region Properties

        /// <summary>
        /// Gets or sets the client view models.
        /// </summary>
        public OptionsModulesLoader OptionsModuleLoader
        {
            get
            {
                return this.optionsModuleLoader;
            }

            set
            {
                this.optionsModuleLoader = value;
            }
        }

        /// <summary>
        /// Gets or sets the ad all descriptors.
        /// </summary>
        public ObservableCollection<Descriptor> AllDescriptors
        {
            get
            {
                return this.allDescriptors;
            }

            set
            {
                this.allDescriptors = value;
            }
        }


        /// <summary>
        /// Gets or sets the custom accept text of the predictions.
        /// </summary>
        public string AcceptPredictionText
        {
            get
            {
                return this.acceptPredictionText;
            }

            set
            {
                this.acceptPredictionText = value;
            }
        }


        /// <summary>
        /// Gets or sets the chState.
        /// </summary>
        public IGapFillingStateList ChemicalList
        {
            get
            {
                return this.gapFillStateList;
            }

            private set
            {
                // The old list's session is detached so a replaced list no longer invalidates this
                // view model. The setter requires ActiveGapFillingSession to be non-null whenever
                // the list is non-null.
                if (this.gapFillStateList != null)
                {
                    this.gapFillStateList.ActiveGapFillingSession.InvalidateStateEvent -= this.OnInvalidateState;
                }

                this.gapFillStateList = value;

                if (this.gapFillStateList != null)
                {
                    // Detaching before the attach below prevents a double subscription when the
                    // same list is assigned again.
                    this.gapFillStateList.ActiveGapFillingSession.InvalidateStateEvent -= this.OnInvalidateState;
                }

                this.OnPropertyChanged("ChemicalList");

                if (this.gapFillStateList != null)
                {
                    this.gapFillStateList.ActiveGapFillingSession.InvalidateStateEvent += this.OnInvalidateState;
                }
            }
        }

        /// <summary>
        /// Invalidates the views if the state of the own chemical list has been invalidated.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event argument.</param>
        private void OnInvalidateState(object sender, GapFillListEventArg e)
        {
            // Only invalidations of this view model's own list redraw the views.
            if (e.GapFillList == this.gapFillStateList)
            {
                this.InvalidateView(null);
            }
        }

        /// <summary>
        /// Invalidate the graphical representation in the frontend.
        /// </summary>
        /// <param name="viewsOptions">The options for the views drawing.</param>
        public void InvalidateView(GfViewsOptions viewsOptions)
        {
            if (this.gapFillStateList != null)
            {
                // Clearing GfView makes the view be built again from the current state.
                // Subscribers receive the given options, which are null when the state was
                // invalidated.
                this.ChemicalList.GfView = null;
                this.OnPropertyChanged("ChemicalList");
                this.InvalidateViews.Invoke(this, new GapFillViewsEventArg(this.gapFillStateList, viewsOptions));
            }
        }

        /// <summary>
        /// Indicator if prediction has at least of one chemical.
        /// </summary>
        public bool HasPrediction
        {
            get
            {
                return this.hasPrediction;
            }

            set
            {
                this.hasPrediction = value;
                this.OnPropertyChanged("HasPrediction");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the state is available.
        /// </summary>
        public bool StateAvailable
        {
            get
            {
                return this.stateAvailable;
            }

            set
            {
                this.stateAvailable = value;
                this.OnPropertyChanged("StateAvailable");
            }
        }

        /// <summary>
        /// Gets or sets active Model.
        /// </summary>
        public ViewControl ActiveModel
        {
            get
            {
                return this.mActiveModel;
            }

            set
            {
                // Handlers on the previous model are removed before switching, so only the current
                // model forwards property changes and marked-point reasons.
                if (this.mActiveModel != null)
                {
                    this.mActiveModel.PropertyChanged -= this.OnPropertyChanged;
                    if (this.mActiveModel is LineViewControl previousLineView)
                    {
                        previousLineView.MarkedPointsChanged -= this.UpdateLastReasonHistoryItem;
                    }
                }

                this.mActiveModel = value;

                if (this.mActiveModel != null)
                {
                    if (this.mActiveModel is LineViewControl lineView)
                    {
                        lineView.MarkedPointsChanged += this.UpdateLastReasonHistoryItem;
                    }

                    // Property changes of the model are re-raised as changes of this view model.
                    this.mActiveModel.PropertyChanged += this.OnPropertyChanged;
                }
            }
        }

        /// <summary>
        /// Stores the reason history of the last change of the marked points.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event argument containing the reason history.</param>
        private void UpdateLastReasonHistoryItem(object sender, PointEventArgsWithReasonHistory e)
        {
            this.LastGfHistoryItem = e.ReasonHistory;
        }

        /// <summary>
        /// Gets or sets the active Cartesian-View.
        /// </summary>
        public AbstractChartView ActiveAbstractChart { get; set; }

        /// <summary>
        /// Gets or sets the currently opened options subtree. Setting the same node again closes it.
        /// </summary>
        public OptionNode CurrentSubtree
        {
            get
            {
                return this.mCurrentSubtree;
            }

            set
            {
                // All option nodes are deselected first. A null IsSelected counts as not selected.
                foreach (OptionNode node in this.Options.Where(t => t.IsSelected.GetValueOrDefault()))
                {
                    node.IsSelected = false;
                }

                // Assigning the open subtree again closes it, so the setter works as a toggle.
                this.mCurrentSubtree = this.mCurrentSubtree == value ? null : value;
                this.OnPropertyChanged("CurrentSubtree");
            }
        }

        /// <summary>
        /// Gets or sets the descriptors which gets calculated on the server. Setting a descriptor in an active method, will start the task to determine the solution set.
        /// </summary>
        public Descriptor SelectedDescriptorX
        {
            get
            {
                return this.mSelectedDescriptorX;
            }

            set
            {
                this.mSelectedDescriptorX = value;
                this.OnPropertyChanged("SelectedDescriptorX");

                // Chart views and a missing view take no part in descriptor-driven view switching.
                if (this.ActiveView == null || this.ActiveView is AbstractChartView)
                {
                    return;
                }

                // Selecting a descriptor in the intercorrelation view recomputes the chart in the
                // background, but only when both axes are set and the X name differs from the one
                // last computed.
                if (this.ActiveView.StateViews == EnGfStateViewTypes.SingleDescriptorVsDataInterception && this.SelectedDescriptorX != null && this.SelectedDescriptorY != null)
                {
                    //// Restart is only appropriate if some descriptors have changed
                    if (this.previousDescriptorX == null || value.Name != this.previousDescriptorX.Item1)
                    {
                        // This is fire and forget. The task returns false without effect if its
                        // preconditions no longer hold.
                        _ = Task.Run(this.StartIntercorrelationTask);
                        return;
                    }
                }

                // Axis category lines and value type are copied onto the descriptor so it reflects
                // the view it was selected in.
                if (this.ActiveView is CartesianView activeCartesianView && this.SelectedDescriptorX != null)
                {
                    SelectedDescriptorX.ViewType = ActiveView.StateViews;
                    SelectedDescriptorX.ValueLines = activeCartesianView.XAxis.CategoryLines;
                    SelectedDescriptorX.DataValueType = activeCartesianView.XAxis.DataValueType;
                }

                IEnumerable<GapFillingView> query = this.views.Where(z => z.StateViews == this.ActiveView.StateViews);

                if (!query.Any())
                {
                    return;
                }

                // Indexing a lookup with a missing key yields an empty sequence, so this gives no
                // Cartesian views instead of throwing.
                IEnumerable<GapFillingView> hiddenViews = query.ToLookup(z => z is CartesianView)[true];

                if (!hiddenViews.Any())
                {
                    return;
                }

                // Intercorrelation views are never switched by an X selection. Their chart is
                // rebuilt by the task above instead.
                if (this.SelectedDescriptorX == null || this.ActiveView.StateViews == EnGfStateViewTypes.SingleDescriptorVsDataInterception)
                {
                    return;
                }

                // SingleOrDefault throws if two Cartesian views of the active type share the X
                // axis title. The invariant is one view per type and X descriptor.
                GapFillingView item = hiddenViews.SingleOrDefault(a => a is CartesianView b && a.StateViews == this.ActiveView.StateViews && b.XAxis.Title == this.SelectedDescriptorX.Name);

                if (item == null)
                {
                    return;
                }

                // The guard avoids reassigning the same view, which would run the whole ActiveView
                // setter again.
                if (this.ActiveView != item)
                {
                    this.ActiveView = item;
                }
            }
        }

        /// <summary>
        /// Gets or sets the descriptors which gets calculated on the server. Setting a descriptor in an active method, will start the task to determine the solution set.
        /// </summary>
        public Descriptor SelectedDescriptorY
        {
            get
            {
                return this.mSelectedDescriptorY;
            }

            set
            {
                this.mSelectedDescriptorY = value;
                this.OnPropertyChanged("SelectedDescriptorY");

                // Same restart rule as for X, but keyed on the Y name.
                if (this.ActiveView.StateViews == EnGfStateViewTypes.SingleDescriptorVsDataInterception && this.SelectedDescriptorX != null && this.SelectedDescriptorY != null)
                {
                    //// Restart is only appropriate, if some descriptors have changed
                    if (this.previousDescriptorY == null || this.previousDescriptorY.Item1 != this.SelectedDescriptorY.Name)
                    {
                        _ = Task.Run(this.StartIntercorrelationTask);
                        return;
                    }
                }

                if (this.ActiveView is CartesianView activeCartesianView && this.SelectedDescriptorY != null)
                {
                    SelectedDescriptorY.ViewType = ActiveView.StateViews;
                    SelectedDescriptorY.ValueLines = activeCartesianView.YAxis.CategoryLines;
                    // Unlike X, the Y descriptor also takes the axis units from the active
                    // Cartesian view.
                    SelectedDescriptorY.Units = activeCartesianView.YAxis.Units;
                    SelectedDescriptorY.DataValueType = activeCartesianView.YAxis.DataValueType;
                }
            }
        }

        /// <summary>
        /// Gets or sets the options node.
        /// </summary>
        public ObservableCollection<OptionNode> Options
        {
            get
            {
                return this.options;
            }

            set
            {
                this.options = value;
                this.OnPropertyChanged("Options");
            }
        }

        /// <summary>
        /// Gets or sets the configuration, which descriptors are allowed to calculate.
        /// </summary>
        public ObservableCollection<Descriptor> ActiveDescriptors
        {
            get
            {
                return this.activeDescriptors;
            }

            set
            {
                this.activeDescriptors = value;
                this.OnPropertyChanged("ActiveDescriptors");
            }
        }

        /// <summary>
        /// Gets or sets all view to select a visual.
        /// </summary>
        public ObservableCollection<GapFillingView> Views
        {
            get
            {
                return this.views;
            }

            set
            {
                this.views = value;

                this.OnPropertyChanged("Views");
            }
        }

        /// <summary>
        /// Gets or sets the active view. Activating the view starts the render process in the background. If the render process has been finished, the view model publishes the new chart to the view.
        /// </summary>
        public GapFillingView ActiveView
        {
            get
            {
                return this.mActiveView;
            }

            set
            {
                if (this.ActiveView != null)
                {
                    this.ActiveView.IsSelected = false;

                    if (this.ActiveView is DescriptorsView descriptorView)
                    {
                        // The view has no active descriptors yet. It is seeded with the session's
                        // active descriptors, and each one is taken out of the possible list so
                        // the two lists stay disjoint.
                        if (!descriptorView.ActiveDescriptors.Any())
                        {
                            foreach (Descriptor item in this.ActiveDescriptors)
                            {
                                descriptorView.ActiveDescriptors.Add(item);

                                if (descriptorView.PossibleDescriptors.Contains(item))
                                {
                                    _ = descriptorView.PossibleDescriptors.Remove(item);
                                }
                            }

                            this.SetActiveView(value);
                        }
                        else if (this.AreDescriptorsDifferent(descriptorView))
                        {
                            this.IsExpanded = false;
                            this.IsFaded = true;
                            // Active descriptors are removed from the possible list, so each
                            // descriptor is listed in only one of the two collections.
                            foreach (Descriptor toRemove in descriptorView.ActiveDescriptors.Where(item => descriptorView.PossibleDescriptors.Contains(item)).ToList())
                            {
                                _ = descriptorView.PossibleDescriptors.Remove(toRemove);
                            }

                            //// Calculate new descriptors and set new views complete depending on the new / removed descriptors
                            this.StartChangeDescriptors(descriptorView);
                        }
                        else
                        {
                            this.SetActiveView(value);
                        }
                    }
                    else
                    {
                        this.SetActiveView(value);
                    }
                }
                else
                {
                    this.SetActiveView(value);
                }

                // Option activation is re-evaluated on every assignment, including the path where
                // the view switch is deferred.
                this.OptionsModuleLoader.InvalidateActivated(this.Options);
            }
        }

        /// <summary>
        /// Returns true, if the set of descriptors of the view is not the same.
        /// </summary>
        /// <param name="desc">The Desdcriptor.</param>
        /// <returns>True, if the set of descriptors of the view is not the same.</returns>
        public bool AreDescriptorsDifferent(DescriptorsView desc)
        {
            // This is a set comparison that ignores order and duplicates, and equality is the one
            // Descriptor defines. Example: {A, B} against {B, A} gives false, and {A} against {A,
            // B} gives true.
            bool onlyAdd = desc.ActiveDescriptors.Except(this.ActiveDescriptors).Any();

            bool withRemove = this.ActiveDescriptors.Except(desc.ActiveDescriptors).Any();

            return onlyAdd || withRemove;
        }

        /// <summary>
        /// Changes the descriptors of the session to the active descriptors of the view in the background.
        /// </summary>
        /// <param name="descriptorView">The view holding the new descriptors.</param>
        private void StartChangeDescriptors(DescriptorsView descriptorView)
        {
            _ = Task.Run(async () =>
            {
                CreateStateResult result = await this.ChemicalList.ActiveGapFillingSession.ChangeDescriptors(
                    this.ChemicalList,
                    descriptorView.ActiveDescriptors.Select(node => new GfDataSourceOptions(EnGfDataSourceType.Descriptor, node.Name, new GfDataOptions(node.Units))).ToList());

                // Only failure is handled here. On success the fade set by the ActiveView setter
                // remains until IsFaded is changed elsewhere, for example by a RunningTaskName
                // change or by a new Initialize.
                if (!result.Success)
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        this.IsFaded = false;

                        if (!string.IsNullOrEmpty(result.ErrorMessage))
                        {
                            this.DialogService.ShowMessage(result.ErrorMessage, Lang.ResourceManager.Translate("Message.Title"), null, TextAlignment.Center);
                        }

                        foreach (GapFillingView view in this.Views)
                        {
                            view.IsSelected = false;
                        }

                        // After a failure the descriptor (spider plot) view is selected again, so
                        // the user is back where the descriptors were edited.
                        GapFillingView spiderView = this.Views.FirstOrDefault(n => n.StateViews == EnGfStateViewTypes.SpiderPlotDiagramm);

                        if (spiderView != null)
                        {
                            spiderView.IsSelected = true;
                        }
                    });
                }
            });
        }

        /// <summary>
        /// Utility method to execute the creation chemical list task.
        /// </summary>
        /// <param name="descriptorView">Descriptors. </param>
        private void SetActiveView(GapFillingView descriptorView)
        {
            this.mActiveView = descriptorView;

            this.ActiveAbstractChart = this.mActiveView as AbstractChartView;
            // Invoke runs synchronously on the UI thread, so callers on background threads see the
            // switch completed on return.
            Application.Current.Dispatcher.Invoke(() =>
              {
                  this.OnPropertyChanged("ActiveView");

                  if (this.ActiveView != null)
                  {
                      // Detaching before attaching keeps one handler when a view is activated
                      // again.
                      this.ActiveView.PropertyChanged -= this.OnActiveViewPropertyChanged;

                      this.ActiveView.PropertyChanged += this.OnActiveViewPropertyChanged;

                      this.ActiveView.IsSelected = true;

                      this.ActiveView.IsNotHidden = true;

                      // Among non-chart views only the active one of its type stays visible. Chart
                      // views are not affected.
                      if (!this.ActiveView.IsAbstractChart)
                      {
                          IEnumerable<GapFillingView> query = this.Views.Where(a => a.StateViews == this.mActiveView.StateViews && a != this.ActiveView && !a.IsAbstractChart);

                          query.ToList().ForEach(item => item.IsNotHidden = false);
                      }

                      this.ActiveModel = this.ActiveView?.Model;

                      LineViewControl lineView = this.ActiveModel as LineViewControl;

                      if (lineView != null)
                      {
                          // The histogram overview uses only X, matched by axis title against the
                          // active descriptors.
                          if (this.ActiveView.StateViews == EnGfStateViewTypes.HistogrammOverView)
                          {
                              this.SelectedDescriptorX = this.ActiveDescriptors.FirstOrDefault(n => lineView != null && n.Name == lineView.XViewAxis.Title);
                              this.SelectedDescriptorY = null;
                          }
                          else if (this.ActiveView.StateViews == EnGfStateViewTypes.SingleDescriptorVsDataInterception)
                          {
                              // The intercorrelation view matches against all descriptors,
                              // including ones that are not active. These assignments run the
                              // descriptor setters and can start the intercorrelation task.
                              this.SelectedDescriptorX = this.AllDescriptors.FirstOrDefault(a => a.Name == this.ActiveModel.XViewAxis.Title);
                              this.SelectedDescriptorY = this.AllDescriptors.FirstOrDefault(a => a.Name == this.ActiveModel.YViewAxis.Title);
                          }
                          else
                          {
                              this.SelectedDescriptorX = this.SelectedDescriptorY = null;
                          }

                          if (lineView != null)
                          {
                              // Detaching before attaching keeps one subscription across repeated
                              // activations.
                              lineView.RemoveMarkedDataPointsRequested -= this.OnRemoveMarkedDataPoints;
                              lineView.RemoveMarkedDataPointsRequested += this.OnRemoveMarkedDataPoints;
                          }
                      }
                  }

                  // The axes are taken from the model when one exists, otherwise the previous axes
                  // remain.
                  this.ActiveXAxis = this.SetAxisRange(this.SelectedDescriptorX, this.ActiveXAxis, true);
                  this.ActiveYAxis = this.SetAxisRange(this.SelectedDescriptorY, this.ActiveYAxis, false);
              });
        }

        /// <summary>
        /// Invalidates the options if a property of the active view changes.
        /// </summary>
        /// <param name="sender">Sender event.</param>
        /// <param name="e">Arguments corresponding to the event raised.</param>
        private void OnActiveViewPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.OptionsModuleLoader.Invalidate(this.Options);
        }

        /// <summary>
        /// Expose axis ranges of the model.
        /// </summary>
        /// <param name="desc">Descriptor selected to calculate ranges for.</param>
        /// <param name="axis">The axis to receive the result.</param>
        /// <param name="isXAxis">Determines whether an x or y axis is targeted. <c>true</c> for the x, and <c>false</c> for the y axis.</param>
        /// <returns>New axis for binding in the UI.</returns>
        private ViewAxis SetAxisRange(Descriptor desc, ViewAxis axis, bool isXAxis)
        {
            // Without an active model the given axis is returned unchanged.
            if (this.ActiveModel != null)
            {
                axis = isXAxis ? this.ActiveModel.XViewAxis : this.ActiveModel.YViewAxis;
            }

            return axis;
        }

        /// <summary>
        /// Executes the remove marked points command of the options, if it may be executed.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event argument.</param>
        private void OnRemoveMarkedDataPoints(object sender, PointEventArgs e)
        {
            // A removal request from the chart goes through the options command, so its CanExecute
            // rules apply.
            if (this.OptionsModuleLoader.RemoveMarkedPoints.CommandAction.CanExecute(null))
            {
                this.OptionsModuleLoader.RemoveMarkedPoints.CommandAction.Execute(null);
            }
        }

        /// <summary>
        /// Executes the task of switching the descriptors.
        /// </summary>
        /// <param name="toDescriptors">Creates descriptors with new set based on old.</param>
        /// <returns>
        /// A <see cref="Task"/>.
        /// </returns>
        public async Task<CreateStateResult> StartSwitchCalculatorDescriptors(IEnumerable<Descriptor> toDescriptors)
        {
            // Every descriptor is mapped to null so the dictionary overload resolves each one
            // through the client tools. ToDictionary throws if a descriptor appears twice.
            return await this.StartSwitchCalculatorDescriptors(toDescriptors.ToDictionary(d => d, d => (GfDataSourceOptions)null));
        }

        /// <summary>
        /// Utility method to execute correlation with given options.
        /// </summary>
        /// <param name="toDescriptors">Creates descriptors with new set based on old.</param>
        /// <returns>
        /// A <see cref="Task"/>.
        /// </returns>
        public async Task<CreateStateResult> StartSwitchCalculatorDescriptors(IEnumerable<GfDataSourceOptions> toDescriptors)
        {
            return await this.ChemicalList.ActiveGapFillingSession.ChangeDescriptors(this.ChemicalList, toDescriptors);
        }

        /// <summary>
        /// Utility method to execute correlation with given options.
        /// </summary>
        /// <param name="toDescriptors">Creates descriptors and client side ones. </param>
        /// <returns>Result for this task.</returns>
        public async Task<CreateStateResult> StartSwitchCalculatorDescriptors(IReadOnlyDictionary<Descriptor, GfDataSourceOptions> toDescriptors)
        {
            List<GfDataSourceOptions> dataSources = new List<GfDataSourceOptions>();

            // Descriptors are resolved one at a time. The order of the data sources follows the
            // dictionary's key enumeration.
            foreach (Descriptor descriptor in toDescriptors.Keys)
            {
                GfDataSourceOptions dataSourceOption = toDescriptors[descriptor];

                // A null option means the descriptor is converted from its client form.
                if (dataSourceOption == null)
                {
                    dataSourceOption = await GapFillingClientTools.ClientDescriptorToClinetServerDescriptor(this.OptionsService, this.ChemicalList, descriptor);
                }

                dataSources.Add(dataSourceOption);
            }

            return await this.ChemicalList.ActiveGapFillingSession.ChangeDescriptors(this.ChemicalList, dataSources);
        }

        /// <summary>
        /// Build a new model containing selected descriptors.
        /// </summary>
        /// <param name="sender">Collection containing new values.</param>
        /// <param name="e">Changes on the sender observer collection.</param>
        public void BuildModelWithNewDescriptors(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (sender is ObservableCollection<Descriptor> actives)
            {
                // Only the selection-of-descriptors approach builds a model here. Move actions are
                // ignored because reordering does not change the set, and an empty collection
                // never triggers a build.
                if (this.ChemicalList.StateEntryOption.PredictionOptions.approach == ToolboxPredictionApproach.SelectionOfDescriptors && e.Action != NotifyCollectionChangedAction.Move && actives.Count > 0)
                {
                    if (this.DialogService.Confirm(Lang.ResourceManager.Translate("BuildModel.Message"), Lang.ResourceManager.Translate("BuildModel.Message.Title"), false, TextAlignment.Center, 550, 200))
                    {
                        _ = Task.Run(async () =>
                        {
                            IEnumerable<GfDataSourceOptions> clientOptions = await GapFillingClientTools.ClientDescriptorToClinetServerDescriptor(this.OptionsService, this.ChemicalList, actives);

                            CreateStateResult result = await this.ChemicalList.ActiveGapFillingSession.BuildModel(this.ChemicalList, clientOptions, false);

                            if (!string.IsNullOrEmpty(result.ErrorMessage))
                            {
                                Application.Current.Dispatcher.Invoke(() =>
                                {
                                    this.DialogService.ShowMessage(result.ErrorMessage, Lang.ResourceManager.Translate("ErrorMessage.Title"), null, TextAlignment.Center);
                                });
                            }
                        });
                        // After the user confirms, the build runs in the background and the
                        // rollback below is skipped.
                        return;
                    }

                    // Reached only when the user declines. The collection change is undone: newly
                    // added descriptors are removed and removed ones are put back, which restores
                    // the set from before the edit.
                    _ = Application.Current.Dispatcher.InvokeAsync(() =>
                    {
                        Thread.Sleep(100);

                        // The handler is detached while the change is undone, so the Remove and
                        // Add calls below do not re-enter this method and ask for confirmation
                        // again. It is attached again at the end.
                        actives.CollectionChanged -= this.BuildModelWithNewDescriptors;

                        if (e.NewItems != null)
                        {
                            foreach (object item in e.NewItems)
                            {
                                _ = actives.Remove(item as Descriptor);
                            }
                        }

                        if (e.OldItems != null)
                        {
                            foreach (object item in e.OldItems)
                            {
                                actives.Add(item as Descriptor);
                            }
                        }

                        actives.CollectionChanged += this.BuildModelWithNewDescriptors;
                    });
                }
            }
        }

        /// <summary>
        /// Execute a task to determine the best solution out of the search space either in background task based or UI centered computation.
        /// </summary>
        /// <returns>
        /// A <see cref="Task"/>.
        /// </returns>
        private async Task<bool> StartIntercorrelationTask()
        {
            // The view or descriptors may have changed between scheduling and running this task,
            // so the preconditions are checked again here.
            if (this.ActiveView == null || this.ActiveView.StateViews != EnGfStateViewTypes.SingleDescriptorVsDataInterception)
            {
                return false;
            }

            if (this.SelectedDescriptorX == null || this.SelectedDescriptorY == null)
            {
                return false;
            }

            GfStateViewDataPoints valueY = null;

            try
            {
                GfStateView stateView = await this.ChemicalList.ActiveGapFillingSession.GetIntercorrelationView(
                    this.ChemicalList,
                    new Tuple<string, IUnitInfo>(
                        this.SelectedDescriptorX.Name,
                        this.SelectedDescriptorX.Units),
                    new Tuple<string, IUnitInfo>(
                        this.SelectedDescriptorY.Name,
                        this.SelectedDescriptorY.Units),
                    true);

                valueY = stateView as GfStateViewDataPoints;
            }
            catch (Exception e)
            {
                // The exception is rethrown on the UI thread instead of inside the background
                // task. If that rethrow does not end execution, valueY remains null.
                Application.Current.Dispatcher.Invoke(() =>
                  {
                      throw e;
                  });
            }

            CartesianPointView previousView = this.Views.FirstOrDefault(a => a.StateViews == EnGfStateViewTypes.SingleDescriptorVsDataInterception) as CartesianPointView;

            // The name and unit string are recorded so the descriptor setters can restart the task
            // only when a name differs. The setters compare only Item1.
            this.previousDescriptorX = new Tuple<string, string>(
                this.SelectedDescriptorX.Name,
                this.SelectedDescriptorX.Units.FullString);

            this.previousDescriptorY = new Tuple<string, string>(
                this.SelectedDescriptorY.Name,
                this.SelectedDescriptorY.Units.FullString);

            // The new intercorrelation view reuses the previous view's client/server view and
            // priority. It is added before the old one is removed, and each change raises
            // Views.CollectionChanged, which runs ActivateLastShownView once Initialize has
            // subscribed it.
            Application.Current.Dispatcher.Invoke(() =>
              {
                  IFamilyGroup familyGroup = StructureMapContainer.Container.GetInstance<IFamilyGroup>();

                  CartesianPointView newView = new CartesianPointView(previousView.ClientServerView, previousView.Priority, valueY, familyGroup, this.ActiveDescriptors, this.AllDescriptors);

                  this.Views.Add(newView);

                  // The active view is set explicitly between the add and the remove, so the new
                  // view is selected regardless of what ActivateLastShownView picked on the add.
                  this.ActiveView = newView;

                  this.Views.Remove(previousView);
              });

            return true;
        }

        /// <summary>
        /// Requests a change of the prediction approach.
        /// </summary>
        /// <param name="approach">The requested prediction approach.</param>
        internal void RaiseChangeApproachRequested(ToolboxPredictionApproach approach)
        {
            this.ChangeApproachRequested.Invoke(this, new GapFillingApproachEventArgs(approach, this.ChemicalList));
        }

        /// <summary>
        /// Removes currently marked datapoints.
        /// </summary>
        /// <returns>A <see cref="Task"/>.</returns>
        public async Task RemoveAllMarkedData()
        {
            if (this.ActiveModel is LineViewControl lineView && lineView.Filter != null)
            {
                // Only points in the RemainedOriginalMarked state are removed, with the last
                // reason history attached. Without a line chart or filter nothing happens.
                CreateStateResult result = await this.ChemicalList.ActiveGapFillingSession.RemoveData(this.ChemicalList, lineView.Filter.StateMap[PointState.RemainedOriginalMarked].ToList(), null, this.LastGfHistoryItem);

                if (!string.IsNullOrEmpty(result.ErrorMessage))
                {
                    this.DialogService.ShowMessage(result.ErrorMessage, Lang.ResourceManager.Translate("Message.Title"), null, TextAlignment.Center);
                }
            }
        }

        /// <summary>
        /// Un-marks all marked-stated chemicals and sets their default state.
        /// </summary>
        public void ClearAllMarks()
        {
            LineViewControl chart = this.ActiveModel as LineViewControl;

            // The reason history is cleared before the default filter is applied, so later
            // removals carry no stale reason.
            this.LastGfHistoryItem = null;

            if (chart != null)
            {
                chart.ApplyFilter(chart.DefaultFilter(), null);
            }
        }

        /// <summary>
        /// Manually marks chemicals under the focus.
        /// </summary>
        public void MarkFocusedPoints()
        {
            if (this.ActiveModel is LineViewControl lineView)
            {
                lineView.MarkFocusedPoints(new GFStateManualRemove());
            }
        }

        /// <summary>
        /// Requests the subcategorization.
        /// </summary>
        internal void RaiseSubcategorizeRequested()
        {
            this.SubcategorizeRequested.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Requests data for the data point list.
        /// </summary>
        /// <param name="collectType">The kind of data to collect.</param>
        /// <param name="descriptors">The descriptors to collect the data for.</param>
        internal void RaiseCollectDataRequested(DataCollectType collectType, List<string> descriptors)
        {
            this.CollectDataRequested.Invoke(this, new CollectDataEventArgs { CollectDataType = collectType, Descriptors = descriptors });
        }

        /// <summary>
        /// Requests to mark the chemicals based on WS.
        /// </summary>
        public void MarkChemicalsByWs()
        {
            this.MarkByWsRequested.Invoke(this, new MarkByWsEventArgs(this.ChemicalList, null));
        }

        /// <summary>
        /// Requests to mark the outliers.
        /// </summary>
        public void MarkOutliers()
        {
            this.MarkOutliersRequested.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Requests to invert the currently marked chemicals.
        /// </summary>
        public void InvertMarkedPoints()
        {
            // The reason is set to manual removal before inverting, so a following
            // RemoveAllMarkedData records it as manual.
            this.LastGfHistoryItem = new GFStateManualRemove();
            this.InvertMarkedPointsRequested.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Requests to filter the data points of the given chemical list.
        /// </summary>
        /// <param name="chemList">The chemical list to filter.</param>
        public void RaiseSelectFilterData(IGapFillingStateList chemList)
        {
            // The list's remaining data ids are passed as the points to filter.
            this.FilterDataRequested.Invoke(this, new ChemicalListDataPointEventArgs(chemList, chemList.StateInformation.RemainingDataIds));
        }

        /// <summary>
        /// Return chemical id for the provided points.
        /// </summary>
        /// <param name="pointIds">Point ids to be transformed into data ids.</param>
        /// <returns>Data ids.</returns>
        public HashSet<Guid> GetChemicalsFromPoints(List<int> pointIds)
        {
            // Returns null, not an empty set, when the active model is not a line chart. The set
            // removes duplicates. Example: ids 3 and 5 inside compounds of the same chemical give
            // one Guid.
            if (this.ActiveModel is LineViewControl lineView)
            {
                HashSet<Guid> ret = new HashSet<Guid>();

                pointIds.ForEach(n =>
                {
                    foreach (CompoundPoint node in lineView.ActivePoints.Where(node => node.DataIds.Contains(n)))
                    {
                        if (!ret.Contains(node.ChemId))
                        {
                            ret.Add(node.ChemId);
                        }
                    }
                });
                return ret;
            }

            return null;
        }

        /// <summary>
        /// Gets points for Ids.
        /// </summary>
        /// <param name="dataIds">Ids of points to retrieve.</param>
        /// <returns>Retrieved points.</returns>
        public IEnumerable<CompoundPoint> GetPointsFromDataIds(IEnumerable<int> dataIds)
        {
            List<CompoundPoint> ret = new List<CompoundPoint>();

            if (this.ActiveModel is LineViewControl lineView)
            {
                // A point is added once per matching id, so duplicates are possible. Example: a
                // point with DataIds {1, 2} queried with [1, 2] appears twice. Returns an empty
                // list when the model is not a line chart.
                foreach (int id in dataIds)
                {
                    IEnumerable<CompoundPoint> nodes = lineView.ActivePoints.Where(node => node.DataIds.Contains(id));
                    ret.AddRange(nodes);
                }
            }

            return ret;
        }

        /// <summary>
        /// Is invoked on Model initialization.
        /// </summary>
        /// <param name="worker">Controller external to the model, used for options initialization. </param>
        /// <param name="src">Source of gap-filling views. </param>
        /// <param name="list">Chemical list corresponding to current models. </param>
        /// <param name="prevViewType">Optional parameter to set the active view to one of the prior state. </param>
        public void Initialize(IExternalFillingContract worker, IEnumerable<GapFillingView> src, IGapFillingStateList list, EnGfStateViewTypes? prevViewType = null)
        {
            EnGfStateViewTypes selectedViewType = EnGfStateViewTypes.HistogrammOverView;

            // The command parameter is a configuration string. If it maps to a view type, the
            // first non-chart view of that type is activated, and that view can be null.
            // KeyNotFoundException is used to fall back to a chart view whose caption equals the
            // parameter.
            this.RenderViewCommand = new ParameterCommand(
                w =>
                {
                    // The lock serializes concurrent command executions against Views.
                    lock (this.syncObject)
                    {
                        if (this.Views == null)
                        {
                            return;
                        }

                        try
                        {
                            if (this.ConfigurationStringToViewTypeName(w) == null)
                            {
                                throw new KeyNotFoundException();
                            }

                            this.ActiveView = this.Views.FirstOrDefault(view => !view.IsAbstractChart && this.ConfigurationStringToViewTypeName(w) == view.StateViews.ToString("g"));
                        }
                        catch (KeyNotFoundException)
                        {
                            GapFillingView chartView = this.Views.FirstOrDefault(x => x is AbstractChartView chart && chart.Caption.Equals(w.ToString()));

                            if (chartView != null)
                            {
                                this.ActiveView = chartView;
                            }
                        }
                    }
                },
                (Func<bool>)null);

            this.Views = new ObservableCollection<GapFillingView>();

            this.ChemicalList = list;

            if (this.Views != null)
            {
                GapFillingView gfView = this.Views.FirstOrDefault(z => z.IsSelected);

                if (gfView != null)
                {
                    selectedViewType = gfView.StateViews;
                }
            }

            this.IsFaded = false;

            this.IsControlVisible = true;

            this.StateAvailable = true;

            // Views are ordered by priority. OrderBy is stable, so views with equal priority keep
            // their source order.
            this.Views = new ObservableCollection<GapFillingView>(src.OrderBy(x => x.Priority));

            var onlyShow = new HashSet<EnGfStateViewTypes>();

            // This must run before FillChartsWithInformation, which hands AllDescriptors and
            // ActiveDescriptors to the Cartesian views.
            this.LoadPredictionDescriptors();

            // With an empty set, the first view of each type stays visible and later views of the
            // same type are hidden.
            this.FillChartsWithInformation(onlyShow);

            if (this.Views.Any())
            {
                GapFillingView firstView = this.Views.FirstOrDefault();

                if (firstView != null)
                {
                    // Options and view visibility follow the approach of the first view, which is
                    // the one with the lowest priority.
                    this.SetOptions(firstView.ApproachType, worker);
                    this.SetViewVisibility(firstView.ApproachType);
                }
            }

            // A previous view type restores that view, falling back to the histogram overview when
            // no view of that type exists.
            if (prevViewType.HasValue)
            {
                GapFillingView prevView = this.Views.FirstOrDefault(n => n.StateViews == prevViewType);

                if (prevView != null)
                {
                    this.ActiveView = prevView;
                }
                else
                {
                    this.ActiveView = this.Views.FirstOrDefault(t => t.StateViews == EnGfStateViewTypes.HistogrammOverView);
                }
            }

            if (this.ActiveView == null)
            {
                // Without a restored view, the first visible view of the selected type is used, or
                // of the histogram overview if no view has that type.
                GapFillingView toSet = this.Views.FirstOrDefault(t => t.StateViews == (this.Views.Any(z => z.StateViews == selectedViewType) ? selectedViewType : EnGfStateViewTypes.HistogrammOverView) && t.IsNotHidden);

                if (toSet == null)
                {
                    toSet = this.Views.FirstOrDefault(t => t.StateViews == EnGfStateViewTypes.HistogrammOverView);
                }

                this.ActiveView = toSet;
            }

            if (this.ActiveView != null)
            {
                this.ActiveView.IsSelected = true;
            }

            // Descriptors are sorted by name, so this is the alphabetically first active
            // descriptor. The setter can switch ActiveView to the Cartesian view whose X axis
            // shows it.
            this.SelectedDescriptorX = this.ActiveDescriptors.FirstOrDefault();

            // The session never starts on an intercorrelation view.
            this.SelectNonIntercorrelationView();

            // The handler is subscribed only after initial setup, so the view changes above do not
            // trigger ActivateLastShownView.
            this.Views.CollectionChanged += this.ActivateLastShownView;

            // HasPrediction indicator to control the AcceptPrediction Button
            this.HasPrediction = this.ChemicalList.StateInformation.HasPrediction;
            // Detaching before attaching keeps one subscription when Initialize runs again on the
            // same session.
            this.ChemicalList.ActiveGapFillingSession.PredictionAccepted -= this.UpdateAcceptCanExecute;
            this.ChemicalList.ActiveGapFillingSession.PredictionAccepted += this.UpdateAcceptCanExecute;

            this.ChemicalList.PropertyChanged += (x, y) =>
                {
                    if (y.PropertyName == "RunningTaskName")
                    {
                        // The control is faded while a task name is set and unfaded when it
                        // becomes null or empty.
                        this.IsFaded = !string.IsNullOrEmpty(this.ChemicalList.RunningTaskName);
                    }
                };

            this.ChemicalListLoaded.Invoke(this, new ChemicalListEventArgs(this.ChemicalList));

            foreach (Descriptor item in this.ActiveDescriptors)
            {
                Tuple<int, double?> statistic = this.ChemicalList.StateInformation.XYCorrelation[item.Name];

                if (statistic != null)
                {
                    // Item1 is the number of data points for the descriptor.
                    item.DataPoints = statistic.Item1;

                    if (statistic.Item2.HasValue)
                    {
                        // The value is formatted with a thousands separator and three decimals.
                        // Example: 0.8567 becomes "0.857" and 1234.5 becomes "1,234.500". A
                        // missing correlation becomes an empty string.
                        item.Correlation = $"{statistic.Item2:#,0.000}";
                    }
                    else
                    {
                        item.Correlation = string.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// Updates accept CanExecute.
        /// </summary>
        public void UpdateAcceptCanExecute()
        {
            // CheckCanExecute is marshalled to the UI thread. Nothing happens if there is no
            // command or no dispatcher.
            if (this.mAcceptPredictionCommand != null && Application.Current.Dispatcher != null)
            {
                Application.Current.Dispatcher.Invoke(this.mAcceptPredictionCommand.CheckCanExecute);
            }
        }

        /// <summary>
        /// Updates accept CanExecute.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="gfListArgs">Event argument.</param>
        public void UpdateAcceptCanExecute(object sender, GapFillListEventArg gfListArgs)
        {
            this.UpdateAcceptCanExecute();
        }

        /// <summary>
        /// Fill the upper character part with informations.
        /// </summary>
        /// <param name="onlyShow">All chart models in this set should be shown, regardless of their priorities.</param>
        private void FillChartsWithInformation(ISet<EnGfStateViewTypes> onlyShow)
        {
            foreach (var view in this.Views)
            {
                if (!(view is AbstractChartView))
                {
                    int count = onlyShow.Count;

                    // ISet.Add leaves the count unchanged for a type already present, and such
                    // later views are hidden. Example: types [Histogram, Spider, Histogram] hide
                    // the third. Chart views are neither counted nor hidden.
                    _ = onlyShow.Add(view.StateViews);

                    if (onlyShow.Count == count)
                    {
                        view.IsNotHidden = false;
                    }

                    if (view is CartesianView cart)
                    {
                        cart.AllDescriptors = this.AllDescriptors;
                        cart.ActiveDescriptors = this.ActiveDescriptors;
                    }
                }
            }
        }

        /// <summary>
        /// Activates the last not hidden view if the collection of the views has been changed.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">ObserverCollection of gapFilling views.</param>
        private void ActivateLastShownView(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Any change to the collection activates the last visible view, which can be null.
            this.ActiveView = this.Views.LastOrDefault(z => z.IsNotHidden);

            if (this.ActiveView == null)
            {
                return;
            }

            // All views are deselected so exactly one remains selected.
            this.DeselectAllViews();

            this.ActiveView.IsSelected = true;
        }

        /// <summary>
        /// Deselects all views.
        /// </summary>
        private void DeselectAllViews()
        {
            foreach (GapFillingView item in this.Views)
            {
                item.IsSelected = false;
            }
        }

        /// <summary>
        /// Sets all and the active descriptors from the descriptors view.
        /// </summary>
        private void LoadPredictionDescriptors()
        {
            // Descriptors come from the spider plot view. If that view is absent or not a
            // DescriptorsView, both descriptor collections are left as they were.
            DescriptorsView descriptorsView = this.Views.FirstOrDefault(n => n.StateViews == EnGfStateViewTypes.SpiderPlotDiagramm) as DescriptorsView;
            ObservableCollection<Descriptor> all = new ObservableCollection<Descriptor>();

            if (descriptorsView == null)
            {
                return;
            }

            foreach (Descriptor item in descriptorsView.ActiveDescriptors)
            {
                all.Add(item);
            }

            foreach (Descriptor item in descriptorsView.PossibleDescriptors)
            {
                all.Add(item);
            }

            this.AllDescriptors = new ObservableCollection<Descriptor>();
            // AllDescriptors is the union of active and possible descriptors, sorted by name.
            // Duplicates are not removed.
            this.AllDescriptors.AddRange(all.OrderBy(d => d.Name));
            this.ActiveDescriptors = new ObservableCollection<Descriptor>(descriptorsView.ActiveDescriptors.OrderBy(n => n.Name));
        }

        /// <summary>
        /// Sets the options to ted the prediction type.
        /// </summary>
        /// <param name="approach">The new requested <see cref="ToolboxPredictionApproach"/>.</param>
        /// <param name="worker">External options client.</param>
        private void SetOptions(ToolboxPredictionApproach approach, IExternalFillingContract worker)
        {
            if (this.OptionsModuleLoader == null)
            {
                // The loader is created once per view model and reused by later calls.
                this.OptionsModuleLoader = this.CompositionContainer.GetExportedValue<OptionsModulesLoader>();

                // Assigns all the view models to the client view in the main View
                this.OptionsModuleLoader.ViewModel = this;
                this.OptionsModuleLoader.Initialize(worker);
            }

            switch (approach)
            {
                case ToolboxPredictionApproach.ReadAcross:
                    this.Options = new ObservableCollection<OptionNode>(this.OptionsModuleLoader.GetReadAcrossNodes());
                    return;
                case ToolboxPredictionApproach.TrendAnalysis:
                    this.Options = new ObservableCollection<OptionNode>(this.OptionsModuleLoader.GetTrendNodes());
                    return;
                case ToolboxPredictionApproach.CustomQsar:
                // Both QSAR approaches share the same option nodes. An unknown approach leaves
                // Options unchanged.
                case ToolboxPredictionApproach.SelectionOfDescriptors:
                    this.Options = new ObservableCollection<OptionNode>(this.OptionsModuleLoader.GetQSARNodes());
                    return;
                case ToolboxPredictionApproach.IndependentMOA:
                    this.Options = new ObservableCollection<OptionNode>(this.OptionsModuleLoader.GetIndependentMOANodes());
                    return;
                case ToolboxPredictionApproach.SimilarMOA:
                    this.Options = new ObservableCollection<OptionNode>(this.OptionsModuleLoader.GetSimilarMOANodes());
                    return;
                default:
                    return;
            }
        }

        /// <summary>
        /// Sets the visibility of the views depending on the prediction approach.
        /// </summary>
        /// <param name="approach">The prediction approach.</param>
        private void SetViewVisibility(ToolboxPredictionApproach approach)
        {
            switch (approach)
            {
                case ToolboxPredictionApproach.ReadAcross:
                    // Read-across hides the intercorrelation views. Trend analysis shows every
                    // view, overriding the per-type hiding done in FillChartsWithInformation.
                    // Other approaches leave visibility unchanged.
                    this.Views.Where(z => z.StateViews == EnGfStateViewTypes.SingleDescriptorVsDataInterception).ToList().ForEach(view => view.IsNotHidden = false);
                    return;
                case ToolboxPredictionApproach.TrendAnalysis:
                    this.Views.ToList().ForEach(z => z.IsNotHidden = true);
                    return;
            }
        }

        /// <summary>
        /// Sets the options of the current prediction approach from the options of another view model.
        /// </summary>
        /// <param name="other">The view model to take the options from.</param>
        public void ExtractTransitionedOptions(GapFillingSessionControlViewModel other)
        {
            switch (this.ChemicalList.StateInformation.PredictionOptions.approach)
            {
                case ToolboxPredictionApproach.ReadAcross:
                    this.Options = new ObservableCollection<OptionNode>(this.OptionsModuleLoader.MergeTransitionedNodes(ToolboxPredictionApproach.ReadAcross, other.OptionsModuleLoader.GetReadAcrossNodes()));
                    return;
                case ToolboxPredictionApproach.TrendAnalysis:
                    this.Options = new ObservableCollection<OptionNode>(this.OptionsModuleLoader.MergeTransitionedNodes(ToolboxPredictionApproach.TrendAnalysis, other.OptionsModuleLoader.GetTrendNodes()));
                    return;
                case ToolboxPredictionApproach.CustomQsar:
                case ToolboxPredictionApproach.SelectionOfDescriptors:
                    // Custom QSAR options are merged under the selection-of-descriptors approach.
                    this.Options = new ObservableCollection<OptionNode>(this.OptionsModuleLoader.MergeTransitionedNodes(ToolboxPredictionApproach.SelectionOfDescriptors, other.OptionsModuleLoader.GetQSARNodes()));
                    return;
                case ToolboxPredictionApproach.IndependentMOA:
                    this.Options = new ObservableCollection<OptionNode>(this.OptionsModuleLoader.MergeTransitionedNodes(ToolboxPredictionApproach.IndependentMOA, other.OptionsModuleLoader.GetIndependentMOANodes()));
                    return;
                case ToolboxPredictionApproach.SimilarMOA:
                    this.Options = new ObservableCollection<OptionNode>(this.OptionsModuleLoader.MergeTransitionedNodes(ToolboxPredictionApproach.SimilarMOA, other.OptionsModuleLoader.GetSimilarMOANodes()));
                    return;
                default:
                    return;
            }
        }

        /// <summary>
        /// Returns the name of the view type configured for the given setting, or null if none is configured.
        /// </summary>
        /// <param name="setting">The configuration setting.</param>
        /// <returns>The name of the view type.</returns>
        private string ConfigurationStringToViewTypeName(object setting)
        {
            if (ConfigurationConstants.ReverseSettings.TryGetValue(setting as string, out EnGfStateViewTypes gapfillingStateview))
            {
                // The "g" format gives the enum name, which matches StateViews.ToString("g") in
                // the render command.
                return gapfillingStateview.ToString("g");
            }

            return null;
        }

        /// <summary>
        /// Replaces an active intercorrelation view by the first view of another type.
        /// </summary>
        private void SelectNonIntercorrelationView()
        {
            if (this.ActiveView == null || this.ActiveView.StateViews != EnGfStateViewTypes.SingleDescriptorVsDataInterception)
            {
                return;
            }

            GapFillingView other = this.Views.FirstOrDefault(z => z.StateViews != EnGfStateViewTypes.SingleDescriptorVsDataInterception);

            if (other == null)
            {
                return;
            }

            // The intercorrelation view is hidden and deselected before the switch so it does not
            // reappear as a visible view.
            this.ActiveView.IsNotHidden = false;
            this.ActiveView.IsSelected = false;
            this.ActiveView = other;
            this.ActiveView.IsSelected = true;
            this.ActiveView.IsNotHidden = true;
        }
        #endregion
        #region imports

        /// <summary>
        /// Used to show an error or message box.
        /// </summary>
        [Import]
        public IDialogService DialogService
        {
            get
            {
                return this.dialogService;
            }

            set
            {
                this.dialogService = value;
            }
        }

        /// <summary>
        /// Gets or sets the composition container.
        /// </summary>
        [Import]
        public CompositionContainer CompositionContainer
        {
            get
            {
                return this.compositionContainer;
            }

            set
            {
                this.compositionContainer = value;
            }
        }

        /// <summary>
        /// Gets or sets the event aggregator.
        /// </summary>
        [Import]
        public IEventAggregator EventAggregator
        {
            get
            {
                return this.eventAggregator;
            }

            set
            {
                this.eventAggregator = value;
            }
        }

        /// <summary>
        /// Gets or sets the ChemicalStateService class.
        /// </summary>
        [Import]
        public IToolboxClientService ClientService
        {
            get
            {
                return this.clientService;
            }

            set
            {
                this.clientService = value;
            }
        }

        /// <summary>
        /// Gets or sets the OptionsService class.
        /// </summary>
        [Import]
        public IExecuteOptionsService OptionsService
        {
            get
            {
                return this.optionsService;
            }

            set
            {
                this.optionsService = value;
            }
        }
        #endregion

        #region Commands

        /// <summary>
        /// The accept prediction command.
        /// </summary>
        public ActionCommand AcceptPredictionCommand
        {
            get
            {
                return this.mAcceptPredictionCommand;
            }

            set
            {
                this.mAcceptPredictionCommand = value;
                this.OnPropertyChanged("AcceptPredictionCommand");
            }
        }

        /// <summary>
        /// Gets or sets the render view command.
        /// </summary>
        public ICommand RenderViewCommand
        {
            get
            {
                return this.renderViewCommand;
            }

            set
            {
                this.renderViewCommand = value;
                this.OnPropertyChanged("RenderViewCommand");
            }
        }

        #endregion

        /// <summary>
        /// Forwards the property changes of the active model.
        /// </summary>
        /// <param name="sender">Sender event.</param>
        /// <param name="e">Arguments corresponding to the event raised.</param>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.OnPropertyChanged(e.PropertyName);
        }

        /// <summary>
        /// Gets or sets the IsFaded state.
        /// </summary>
        public bool IsFaded
        {
            get
            {
                return this.mIsFaded;
            }

            set
            {
                // StateAvailable is always the opposite of IsFaded after a set, and its
                // notification is raised before the IsFaded one.
                this.StateAvailable = !value;
                this.mIsFaded = value;
                this.OnPropertyChanged("IsFaded");
            }
        }

        /// <summary>
        /// Gets or sets a value being boolean indicating if control should be marked as visible or not.
        /// </summary>
        public bool IsControlVisible
        {
            get
            {
                return this.isControlVisible;
            }

            set
            {
                this.isControlVisible = value;
                this.OnPropertyChanged("IsControlVisible");
            }
        }

        /// <summary>
        /// Gets or sets the expanded state.
        /// </summary>
        public bool IsExpanded
        {
            get
            {
                return this.mIsExpanded;
            }

            set
            {
                this.mIsExpanded = value;
                this.OnPropertyChanged("IsExpanded");
            }
        }
    }
}
