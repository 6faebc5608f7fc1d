/*
 * A WPF user control, exported through MEF as a non-shared part, that hosts one gap-filling
 * session and relays its view model's requests to outside code as its own events. Setting
 * DataSource drives everything: the property callback wires marking between point views, resolves
 * a view model from the container, subscribes to its requests, initializes it with the source's
 * views and chemical list, and makes it the DataContext. The public methods then select, focus,
 * mark, remove or export points on the active chart, and most of them act only when the active
 * model is a LineViewControl. The remaining handlers resize or collapse the control and keep
 * header toggles exclusive. The static LastControl and the private originalSize are the only state
 * kept outside the view model.
 */
using Prism.Events;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using RENDALOR.Localization;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.History;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Views;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using RENDALOR.UI.WPF.Tools.Commands;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.GapFilling;
using Toolbox.Declarations;
using Toolbox.Docking.Client.Services;
using Toolbox.General.Predictions;
using Toolbox.Infrastructure;
using Toolbox.Infrastructure.Services;
using Toolbox.UI.WPF.Controls.GapFilling;
using Toolbox.UI.WPF.Controls.GapFilling.Custom_EventArgs;
using Toolbox.UI.WPF.Controls.GapFilling.Factory;
using Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing;
using Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.CustomEventArgs;
using Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.Models;
using Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.ViewModels;
using Toolbox.UI.WPF.Controls.GapFilling.Models;
using Toolbox.UI.WPF.Controls.GapFilling.Models.GapFillingModels;
using Toolbox.UI.WPF.Controls.GapFilling.Properties;
using Toolbox.UI.WPF.Controls.GapFilling.ViewModels;
using Toolbox.UI.WP.GapFilling.Common;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.EntryOptions;

namespace Toolbox.UI.WPF.Controls.GapFilling {
	[Export(typeof(GapFillingSessionControl))]
	[PartCreationPolicy(CreationPolicy.NonShared)]
	public partial class GapFillingSessionControl : UserControl, IGapFillingSessionControl, IExternalFillingContract {
		#region VARIABLES

		/// <summary>
		/// Each assignment calls OnPropertyChanged, which builds a new view model whenever the new
		/// value is non-null and has at least one view.
		/// </summary>
		public static readonly DependencyProperty DataSourceProperty =
			DependencyProperty.Register("DataSource", typeof(CoordinationControlSource), typeof(GapFillingSessionControl), new PropertyMetadata(null, OnPropertyChanged));

		/// <summary>
		/// OnPropertyChanged reads Container, ViewFactory, EventAggregator and DialogService from
		/// the instance, so these imports must be satisfied before DataSource is assigned.
		/// </summary>
		[Import]
		public IToolboxClientService ClientService { get; set; }

		[Import]
		public IDialogService DialogService { get; set; }

		[Import]
		public CompositionContainer Container { get; set; }

		[Import]
		public IEventAggregator EventAggregator { get; set; }

		[Import]
		public IMainDataMatrix DataMatrix { get; set; }

		[Import]
		public ViewFactory ViewFactory { get; set; }

		[Import]
		public IWorkflowService WorkflowService { get; set; }

		/// <summary>
		/// Null until OnPropertyChanged has set DataContext, which is why most members below use
		/// null-conditional access.
		/// </summary>
		public GapFillingSessionControlViewModel ViewModel => DataContext as GapFillingSessionControlViewModel;

		public CoordinationControlSource DataSource {
			get { return (CoordinationControlSource)GetValue(DataSourceProperty); }
			set { SetValue(DataSourceProperty, value); }
		}

		/// <summary>
		/// Forwards to the view model bound as DataContext, so it works only after DataSource has
		/// been set.
		/// </summary>
		public void UpdateCanAcceptPrediction() {
			this.ViewModel.UpdateAcceptCanExecute();
		}

		/// <summary>
		/// First throws InvalidOperationException when no calculator has the given Guid; otherwise
		/// the event carries the current chemical list and a one-element array with that
		/// calculator's caption.
		/// </summary>
		public void MarkByWs(Guid wsCalculatorGuid) {
			var calculatorCaption = ClientService.Client.Calculators.First(c => c.Guid.Equals(wsCalculatorGuid)).Caption;
			MarkByWsRequested(this, new MarkByWsEventArgs(ViewModel.ChemicalList, new[] { calculatorCaption }));
		}

		/// <summary>
		/// Static callback for DataSourceProperty; d is the control whose DataSource changed and
		/// e.NewValue is the new source.
		/// </summary>
		private static void OnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			var newSource = e.NewValue as CoordinationControlSource;
			var me = d as GapFillingSessionControl;

			// A null source or one with no views leaves the existing view model and DataContext
			// untouched.
			if (newSource == null) { return; }
			if (!newSource.Views.Any()) { return; }

			// For each view of the four listed state-view types that is also a CartesianPointView,
			// a handler is attached that copies its marked points to every plottable point view;
			// it reads me.ViewModel when raised, so it acts on the view model current at that
			// time.
			foreach (GapFillingView view in newSource.Views) {
				if (view.StateViews is EnGfStateViewTypes.DimensionalityReduction
					|| view.StateViews is EnGfStateViewTypes.Line
					|| view.StateViews is EnGfStateViewTypes.BarChart
					|| view.StateViews is EnGfStateViewTypes.EndpointDetails) {
					if (view is CartesianPointView cartView) {
						cartView.MarkedPointsChanged += (sender, args) => {
							if (me?.ViewModel == null) {
								return;
							}

							foreach (GapFillingView plotView in me.ViewModel.Views) {
								if (!plotView.IsPlottable()) {
									continue;
								}

								if (plotView is CartesianPointView pointView) {
									foreach (var dataSerie in pointView.DataSeries) {
										// The lookup splits a series into points whose CalcEntryId
										// matches an Id in args.Points (key true) and the rest
										// (key false); a missing key yields an empty sequence.
										// Example: marked ids {3, 5} and points 3, 4, 5 give 3 and
										// 5 the Marked notation and strip it from 4.
										var contigencyTable = dataSerie.Points.ToLookup(p =>
											args.Points.Any(point => point.Id == p.CalcEntryId));
										foreach (GfStateViewDataPoint p in contigencyTable[true]) {
											// The Contains check keeps Marked from being added
											// twice to the same point.
											if (!p.SelectionAttributes.Contains(EnGfStateViewSelectionNotation.Marked)) {
												p.SelectionAttributes.Add(EnGfStateViewSelectionNotation.Marked);
											}
										}
										foreach (GfStateViewDataPoint p in contigencyTable[false]) {
											if (p.SelectionAttributes.Contains(EnGfStateViewSelectionNotation.Marked)) {
												p.SelectionAttributes.Remove(EnGfStateViewSelectionNotation.Marked);
											}
										}
									}
								}
							}
						};
					}
				}
			}

			if (me == null) {
				return;
			}

			// Captured before DataContext is replaced, so its selected view type and options can
			// be carried over to the new view model.
			var previousViewModel = me.DataContext as GapFillingSessionControlViewModel;
			var viewModel = me.Container.GetExportedValue<GapFillingSessionControlViewModel>();
			// Whenever the view model reports ActiveView changed, ViewFactory builds a chart
			// control for it, that control becomes GapFillingControl's DataSource, and
			// NewStateLoaded is published with the chemical list through Prism's event aggregator.
			viewModel.PropertyChanged += (x, y) => {
				if (y.PropertyName == "ActiveView") {
					ViewControl chart = me.ViewFactory.GetControlForView(viewModel, me, me.DataSource.ChemicalList);
					me.GapFillingControl.DataSource = chart;
					me.EventAggregator.GetEvent<NewStateLoaded>().Publish(me.DataSource.ChemicalList);
				}
			};

			// The following handlers re-raise the view model's requests as this control's events,
			// keeping the original sender and arguments.
			viewModel.CollectDataRequested += (sender, args) => {
				me.CollectDataRequested(sender, args);
			};

			viewModel.MarkByWsRequested += (sender, args) => {
				me.MarkByWsRequested(sender, args);
			};

			viewModel.ChangeApproachRequested +=
				(x, y) => { me.ApproachChangeRequested(x, y); };

			viewModel.FilterDataRequested +=
				(x, y) => { me.ViewModel_FilterDataRequested(x, y); };

			viewModel.InvertMarkedPointsRequested += (x, y) => { me.InvertMarkedSelection(); };

			// Outlier marking works only on a LineViewControl; the dialog shows either the
			// no-outliers message or the count returned by MarkOutliers.
			viewModel.MarkOutliersRequested += (x, y) => {
				if (me.ViewModel == null) {
					return;
				}
				if (!(me.ViewModel.ActiveModel is LineViewControl lineViewModel)) {
					return;
				}
				int count = lineViewModel.MarkOutliers();
				if (count == 0) {
					me.DialogService.ShowMessage(Lang.ResourceManager.Translate("NoOutliersFound.Message"), Lang.ResourceManager.Translate("Message.Title"), textAlignmentForMessage: TextAlignment.Center);
				} else {
					me.DialogService.ShowMessage(Lang.ResourceManager.Format("OutliersFound.Message", new object[] { count.ToString() }), Lang.ResourceManager.Translate("Message.Title"), textAlignmentForMessage: TextAlignment.Center);
				}
			};

			// The view model's arguments are replaced by a ChemicalListEventArgs built from
			// DataSource's chemical list.
			viewModel.SubcategorizeRequested += (a, b) => { me.SubcategorizeRequested(a, new ChemicalListEventArgs(me.DataSource.ChemicalList)); };

			// Turning axis ranges off sets all four axis limits of GapFillingControl to NaN;
			// turning them on changes nothing here.
			viewModel.SetAxisRangesActiveChanged += (sender, args) => {
				if (args.Value == false) {
					me.GapFillingControl.XAxisMinimum = double.NaN;
					me.GapFillingControl.YAxisMinimum = double.NaN;
					me.GapFillingControl.XAxisMaximum = double.NaN;
					me.GapFillingControl.YAxisMaximum = double.NaN;
				}
			};

			viewModel.AxisRangesIsActive = false;

			viewModel.ExportRequested += (x, y) => {
				OnExportRequested(me, y);
			};

			// Executing shows the confirmation in AcceptPrediction. CanExecute is false without a
			// chemical list or for bin-state or endpoint-vs-endpoint entry options, and otherwise
			// true only when a prediction exists and has not yet been accepted.
			viewModel.AcceptPredictionCommand =
				new ActionCommand(() => AcceptPrediction(me, viewModel, newSource), () => {
					if (me.DataSource == null || me.DataSource.ChemicalList == null) {
						return false;
					}
					var entryOptions = me.DataSource.ChemicalList.StateEntryOption;
					if (entryOptions.IsBinState() || entryOptions.IsEndpointVsEndpoint()) {
						return false;
					}

					return me.DataSource != null &&
						me.DataSource.ChemicalList != null &&
						me.DataSource.ChemicalList.StateInformation != null &&
						me.DataSource.ChemicalList.StateInformation.HasPrediction &&
						!me.DataSource.ChemicalList.StateInformation.HasAcceptedPrediction;
				});

			// Only the first DescriptorsView is wired; removing the handler before adding it keeps
			// it from being attached twice to the same collection.
			var approachView = newSource.Views.FirstOrDefault(v => v is DescriptorsView) as DescriptorsView;
			if (approachView != null) {
				approachView.ActiveDescriptors.CollectionChanged -= viewModel.BuildModelWithNewDescriptors;
				approachView.ActiveDescriptors.CollectionChanged += viewModel.BuildModelWithNewDescriptors;
			}
			// Records this control as the most recent one to receive a source.
			GapFillingSessionControl.LastControl = me;
			viewModel.OptionsExport += (x, y) => { me.OptionsExported(x, y); };

			// The selected view type of the previous view model, or null when there is none, is
			// passed as the earlier selection.
			viewModel.Initialize(me,
				newSource.Views, me.DataSource.ChemicalList,
				previousViewModel?.Views.FirstOrDefault(n => n.IsSelected)?.StateViews);

			// From here on ViewModel returns this instance, so the accept state is refreshed and
			// ChemicalListLoaded is raised only after the binding, and the previous options are
			// extracted last.
			me.DataContext = viewModel;
			viewModel.UpdateAcceptCanExecute(me, new GapFillListEventArg(me.DataSource.ChemicalList));

			me.ChemicalListLoaded(me, new ChemicalListEventArgs(me.DataSource.ChemicalList));
			if (previousViewModel != null) {
				viewModel.ExtractTransitionedOptions(previousViewModel);
			}
		}

		/// <summary>
		/// Builds the confirmation text; a non-empty AcceptWarningMessage is formatted into the
		/// warning resource and put before the confirmation, separated by a blank line. Cancelling
		/// returns with nothing changed. Confirming hides the control and raises PredictionAccepted
		/// with the view model as sender. The workflow argument is Standard or Automated only when
		/// a workflow is running and a client workflow has the running workflow's caption;
		/// otherwise it is null.
		/// </summary>
		private static void AcceptPrediction(GapFillingSessionControl me, GapFillingSessionControlViewModel viewModel, CoordinationControlSource source) {
			string caption = null;
			string message = Lang.ResourceManager.Translate("AcceptGapFillingPredictionConfirmation");
			var stateInformation = me.DataSource.ChemicalList.StateInformation;
			if (!string.IsNullOrEmpty(stateInformation.AcceptWarningMessage)) {
				message = string.Format(Lang.ResourceManager.Translate("AcceptGapFillingPredictionWarning"), stateInformation.AcceptWarningMessage)
					+ Environment.NewLine + Environment.NewLine + message;
			}

			if (!me.DialogService.Confirm(message, caption, false, TextAlignment.Center, 550, 200)) {
				return;
			}

			viewModel.IsControlVisible = false;
			ToolboxPredictionWorkflow workflow = null;
			if (me.WorkflowService.IsWorkflowRunning) {
				var workflowInfo = me.ClientService.Client.Workflows.FirstOrDefault(w => w.Caption == me.WorkflowService.CurrentWorkflowName);
				if (workflowInfo != null) {
					workflow = new ToolboxPredictionWorkflow(
						workflowInfo.IsStandard ? PredictionWorkflowType.Standard : PredictionWorkflowType.Automated,
						workflowInfo.Caption, "");
				}
			}

			me.PredictionAccepted(viewModel, new PredictionAcceptedEventArgs(source.ChemicalList, workflow));
		}

		private void ViewModel_FilterDataRequested(object sender, ChemicalListDataPointEventArgs e) {
			this.FilterPointsRequested(sender, e);
		}

		/// <summary>
		/// GapFillingControl renders the view into a stream that the using block disposes after the
		/// switch; an export type outside the three listed cases throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		private static void OnExportRequested(GapFillingSessionControl me, ExportTypeEventArgs e) {
			var worker = me.GapFillingControl.ExportView(e.ExportType);

			using (worker) {
				switch (e.ExportType) {
					case OxyPlot.OxyExportType.PNG:
						var saveFileDialog = new Microsoft.Win32.SaveFileDialog {
							Filter = "PNG Image (.png)|*.png",
							DefaultExt = ".png"
						};

						// ShowDialog returns a nullable bool, so closing the dialog without
						// choosing a file counts as false and skips writing.
						if (saveFileDialog.ShowDialog(Window.GetWindow(me)).GetValueOrDefault()) {
							var imageSource = new System.Windows.Media.Imaging.BitmapImage();
							imageSource.BeginInit();
							imageSource.StreamSource = worker;
							imageSource.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
							imageSource.EndInit();

							// FileMode.Create overwrites an existing file, and
							// MemoryStream.WriteTo copies the whole buffer whatever the stream's
							// position is.
							using (var file = new System.IO.FileStream(saveFileDialog.FileName, System.IO.FileMode.Create)) {
								worker.WriteTo(file);
							}
						}
						break;
					case OxyPlot.OxyExportType.SVG:
						break;
					case OxyPlot.OxyExportType.PDF:
						break;
					default:
						throw new ArgumentOutOfRangeException();
				}
			}
		}

		/// <summary>
		/// Has an effect only when the active model is a LineViewControl.
		/// </summary>
		private void InvertMarkedSelection() {
			if (ViewModel?.ActiveModel is LineViewControl lineViewModel) {
				lineViewModel.InvertMarkedDataPoints();
			}
		}

		/// <summary>
		/// Static and set on every successful DataSource change, so it refers to the last control
		/// that received a source, across all instances.
		/// </summary>
		public static GapFillingSessionControl LastControl { get; set; }

		#endregion VARIABLES

		#region COSNTRUCTORS

		public GapFillingSessionControl() {
			InitializeComponent();
			// Both descriptor grids generate their columns, so each generated header goes through
			// DataGrid_Translate.
			DescriptorsControl.ActiveDescriptorsDatagrid.AutoGeneratingColumn += DataGrid_Translate;
			DescriptorsControl.PossibleDescriptorsDataGrid.AutoGeneratingColumn += DataGrid_Translate;
		}

		private static void DataGrid_Translate(object sender, DataGridAutoGeneratingColumnEventArgs e) {
			// Only the header "DataPoints" is replaced by its localized label; every other
			// generated column keeps its property name.
			if ((string)e.Column.Header == "DataPoints") {
				e.Column.Header = Lang.ResourceManager.Translate("DataPointsLabel");
			}
		}

		/// <summary>
		/// Reverts a check at once when the bound OptionNode reports it cannot be activated,
		/// clearing both the button and the node.
		/// </summary>
		private void ToggleButton_Checked(object sender, RoutedEventArgs e) {
			var check = sender as ToggleButton;
			if (check != null) {
				var node = check.DataContext as OptionNode;
				if (node != null && !node.CanBeActivated) {
					check.IsChecked = false;
					node.IsActive = false;
				}
			}
		}

		#endregion

		#region ALREADY WRITTEN

		public void RequestPointDetails(IEnumerable<CompoundPoint> enumerable, IGapFillingStateList state) {
			// Each of these helpers raises one of the control's events with this control as
			// sender.
			this.DetailsWindowForPointRequested(this,
				new ChemicalListSelectedPointsChangedEventArgs(state, enumerable));
		}

		public void SelectChemicalsRequested(IEnumerable<CompoundPoint> pts, IGapFillingStateList list, bool autoScroll = true) {
			this.PointsFocused(this,
				new ChemicalListSelectedPointsChangedEventArgs(list, pts) { AutoScroll = autoScroll });
		}

		/// <summary>
		///     Highlights the chemicals that share the SMILES of the target chemical.
		/// </summary>
		public void HighlightChemicalsWithTheSameSmilesAsTarget(IGapFillingStateList list) {
			// Picks every chemical other than the target whose SMILES string equals the target's
			// RSmiles; the id query is deferred and runs when a handler enumerates it.
			var targetSmiles = list.TargetChemical.RSmiles;
			var ids = list.Where(c => !c.Equals(list.TargetChemical.ChemRef) && list.Smiles(c).Equals(targetSmiles)).Select(c => c.Id);
			this.ChemicalsSelected(this, new ChemicalListSelectedChemicalsChangedEventArgs(list, ids));
		}

		public void HighlightDataIds(ISet<int> dataIds, IGapFillingStateList gfList) {
			this.DataIdsFocused(this, new ChemicalListSelectedDataIdsEventArgs(gfList, dataIds));
		}

		#endregion ALREADY WRITTEN



		#region events
		/// <summary>
		/// Occurs after the user has confirmed accepting the prediction.
		/// This event is raised in the GapFillingSessionControl by the method AcceptPrediction.
		/// </summary>
		public event EventHandler<PredictionAcceptedEventArgs> PredictionAccepted = delegate { };

		public event EventHandler<GapFillingApproachEventArgs> ApproachChangeRequested = delegate { };

		/// <summary>
		/// Occurs when points are requested to be selected.
		/// </summary>
		public event EventHandler<ChemicalListSelectedPointsChangedEventArgs> PointsFocused = delegate { };

		/// <summary>
		/// Occurs when data ids are requested to be highlighted.
		/// </summary>
		public event EventHandler<ChemicalListSelectedDataIdsEventArgs> DataIdsFocused = delegate { };

		/// <summary>
		/// Occurs after the user has requested another chemical focus.
		/// </summary>
		public event EventHandler<ChemicalListSelectedChemicalsChangedEventArgs> ChemicalsSelected = delegate { };

		public event EventHandler<ChemicalListEventArgs> ClearChemicalSelection = delegate { };

		/// <summary>
		/// Occurs after the user begins a new categorization analysis.
		/// </summary>
		public event EventHandler<ChemicalListEventArgs> SubcategorizeRequested = delegate { };

		/// <summary>
		/// Occurs when the view model exports its options.
		/// </summary>
		public event EventHandler<OptionsExportEventArgs> OptionsExported = delegate { };

		/// <summary>
		/// Occurs when the user requests to collect datapoints.
		/// </summary>
		public event EventHandler<CollectDataEventArgs> CollectDataRequested = delegate { };

		/// <summary>
		/// Occurs when the user requests a detail window.
		/// </summary>
		public event EventHandler<ChemicalListSelectedPointsChangedEventArgs> DetailsWindowForPointRequested = delegate { };

		/// <summary>
		/// Occurs when the user requests a markByWs.
		/// </summary>
		public event EventHandler<MarkByWsEventArgs> MarkByWsRequested = delegate { };

		/// <summary>
		/// Occurs when a filter request is sent.
		/// </summary>
		public event EventHandler<ChemicalListDataPointEventArgs> FilterPointsRequested = delegate { };

		/// <summary>
		/// Occurs when the user finishes loading a chemicalList.
		/// </summary>
		public event EventHandler<ChemicalListEventArgs> ChemicalListLoaded = delegate { };

		#endregion events

		#region helpers


		#region methods

		/// <summary>
		/// Runs synchronously on the application dispatcher and throws when no view model is bound.
		/// It returns null when there are no views or none has the requested type. Each matching
		/// view that is not an abstract chart becomes ActiveView in turn and is exported under its
		/// UniqueName, so after two line views A and B the dictionary holds both and B stays
		/// active. A duplicate UniqueName makes Add throw.
		/// </summary>
		public System.Collections.Generic.Dictionary<string, System.IO.MemoryStream> ExportView(OxyPlot.OxyExportType exportType, EnGfStateViewTypes viewType) {
			return Application.Current.Dispatcher.Invoke(() => {
				if (this.ViewModel == null)
					throw new InvalidOperationException("Context is null");
				if (this.ViewModel.Views == null)
					return null;
				if (this.ViewModel.Views.All(view => view.StateViews != viewType))
					return null;
				var relevantViews = this.ViewModel.Views.Where(v => v.StateViews == viewType).ToArray();
				if (!relevantViews.Any())
					return null;
				var result = new System.Collections.Generic.Dictionary<string, System.IO.MemoryStream>();
				foreach (var v in relevantViews) {
					if (v.IsAbstractChart)
						continue;
					this.ViewModel.ActiveView = v;
					// Relies on the ActiveView handler from OnPropertyChanged having swapped
					// GapFillingControl to the new view's chart before it is exported.
					result.Add(v.UniqueName, this.GapFillingControl.ExportView(exportType));
				}
				return result;
			});
		}
		/// <summary>
		///     Implements IGapFillingSessionControl
		///     Marks the nodes of the graph that refers to the same the chemical with the id
		///     chemicalId
		/// </summary>
		public void MarkNodesFromChemical(Guid chemicalId) {
			// Every data id of the chemical's active points goes into a default filter as
			// Selected, the filter is applied with a manual-remove history item, and
			// ChemicalsSelected is raised with only this chemical's id.
			if (ViewModel?.ActiveModel is LineViewControl lvc) {
				System.Collections.Generic.List<CompoundPoint> pointsToExclude = lvc.ActivePoints.Where(z => z.ChemId == chemicalId).ToList();
				PointFilter filter = lvc.DefaultFilter();
				filter.Update(lvc, new System.Collections.Generic.Dictionary<PointState, IEnumerable<int>>() {
					{ PointState.Selected, pointsToExclude.SelectMany(n => n.DataIds).ToList() }
				});
				lvc.ApplyFilter(filter, new GFStateManualRemove());
				this.ChemicalsSelected(this, new ChemicalListSelectedChemicalsChangedEventArgs(this.ViewModel.ChemicalList, new[] { chemicalId }));
			}
		}

		/// <summary>
		/// Same filtering as MarkNodesFromChemical but with the caller's ids and history item, and
		/// no event is raised.
		/// </summary>
		public void MarkNodesFromDataPointIds(System.Collections.Generic.IEnumerable<int> dataPointIds, GFStateHistoryItem reason) {
			if (this.ViewModel?.ActiveModel is LineViewControl lvc) {
				PointFilter filter = lvc.DefaultFilter();
				filter.Update(lvc, new System.Collections.Generic.Dictionary<PointState, IEnumerable<int>>() {
					{ PointState.Selected, dataPointIds}
				});
				lvc.ApplyFilter(filter, reason);
			}
		}

		/// <summary>
		///     Implements IGapFillingSessionControl
		///     Focus the nodes of the graph that refers to the same the chemical with the id
		///     chemicalId
		/// </summary>
		public void FocusNodesFromChemical(Guid chemicalId) {
			// An active abstract chart takes precedence and handles the focus itself; only without
			// one is a LineViewControl focused, without raising an event and with auto-scroll.
			if (this.ViewModel == null) {
				return;
			}

			if (this.ViewModel.ActiveAbstractChart != null) {
				this.ViewModel.ActiveAbstractChart.FocusPoints(chemicalId);
				return;
			}

			if (this.ViewModel.ActiveModel is LineViewControl lvc) {
				var pointsToFocus = lvc.ActivePoints.Where(z => z.ChemId == chemicalId).ToList();
				lvc.FocusMultiplePoints(pointsToFocus, false, true);
			}
		}

		/// <summary>
		/// Selects the points that has ids in the ids collection.
		/// </summary>
		public void SelectMultiplePointsByChemId(System.Collections.Generic.IEnumerable<Guid> ids, bool raiseEvent = false,
				bool autoScroll = true) {
			// Reads the chart from GapFillingControl.DataSource rather than ViewModel.ActiveModel,
			// and does nothing unless it is a LineViewControl.
			if (!(this.GapFillingControl.DataSource is LineViewControl lvc)) {
				return;
			}
			// The hash set gives constant-time membership checks for each active point;
			// selectPoints stays lazy until FocusMultiplePoints enumerates it.
			var chemIdHash = new System.Collections.Generic.HashSet<Guid>(ids);
			System.Collections.Generic.IEnumerable<CompoundPoint> selectPoints = lvc.ActivePoints.Where(z => chemIdHash.Contains(z.ChemId));
			lvc.FocusMultiplePoints(selectPoints, raiseEvent, autoScroll);
		}



		/// <summary>
		/// Selects the points related to the dataIds
		/// </summary>
		public void SelectPointsByDataId(System.Collections.Generic.List<int> ids) {
			// Matches each active point's Id against the list, with a linear Contains per point.
			if(ViewModel?.ActiveModel is LineViewControl lvc) {
				System.Collections.Generic.IEnumerable<CompoundPoint> selectPoints = lvc.ActivePoints.Where(x => ids.Contains(x.Id));
				lvc.FocusMultiplePoints(selectPoints, false, true);
			}
		}
		/// <summary>
		///     Remove the points with the specified X values
		/// </summary>
		public async void RemoveDatapoints(System.Collections.Generic.IEnumerable<int> x, IGapFillingStateList list, DataDistribution dataDistribution, GFStateHistoryItem gfStateHistory) {
			// Callers cannot await this method; a failed result is shown to the user as a message
			// dialog with its error text.
			var result = await list.ActiveGapFillingSession.RemoveData(list, x.ToList(), dataDistribution, gfStateHistory);

			if (!result.Success)
			{
				DialogService.ShowMessage(
						result.ErrorMessage, Lang.ResourceManager.Translate("Message.Title"), textAlignmentForMessage: TextAlignment.Center);
			}
		}

		#endregion
		#endregion

		#region go events


		/// <summary>
		/// A click that did not come from a ToggleButton resets all plot axes and redraws the
		/// chart. A toggle click unchecks the toggles found in each panel child and checks only the
		/// clicked one. The sender must be a DockPanel whose children each have a StackPanel as
		/// their first visual child.
		/// </summary>
		public void HandleButtonClicked(object sender, RoutedEventArgs rea) {
			var panel = sender as DockPanel;
			var clickedToggle = rea.OriginalSource as ToggleButton;
			if (clickedToggle == null) {
				var viewControl = GapFillingControl.DataContext as ViewControl;
				if (viewControl == null) {
					return;
				}
				viewControl.PlotModel.ResetAllAxes();
				viewControl.PlotModel.InvalidatePlot(true);
				return;
			}

			for (int i = 0; i < panel.Children.Count; i++) {
				(VisualTreeHelper.GetChild(panel.Children[i], 0) as StackPanel).Children
					.OfType<ToggleButton>().ToList().ForEach(x => x.IsChecked = false);
			}
			clickedToggle.IsChecked = true;
		}

		/// <summary>
		/// Applies the callback to every Button in Header's items and then sets Header's
		/// background.
		/// </summary>
		public void StylizeHeaderAs(Brush backGround, Action<Button> buttonStylize) {
			foreach (var item in Header.Items.OfType<Button>())
				buttonStylize(item);
			Header.Background = backGround;
		}

		private void thumbDrag(object sender, DragDeltaEventArgs e) {
			// Pinning Height to ActualHeight first lets the arithmetic start from the rendered
			// size even when Height is still unset (NaN).
			gapFillingSessionControl.Height = gapFillingSessionControl.ActualHeight;
			// Dragging upward gives a negative VerticalChange and grows the control. Example:
			// ActualHeight 300 and a change of -20 give 320; a change of +350 gives -50, which is
			// clamped to 0.
			var newValue = gapFillingSessionControl.Height + -e.VerticalChange;
			if (newValue < 0) {
				newValue = 0;
			}
			gapFillingSessionControl.Height = newValue;
			Mouse.SetCursor(Cursors.SizeNS);
		}
		/// <summary>
		/// Restores stretching and the normal cursor once the drag ends.
		/// </summary>
		private void thumbDragCompleted(object sender, DragCompletedEventArgs e) {
			gapFillingSessionControl.VerticalAlignment = VerticalAlignment.Stretch;
			Mouse.SetCursor(Cursors.Arrow);
		}
		private void thumb_PreviewMouseMove(object sender, MouseEventArgs e) {
			Mouse.SetCursor(Cursors.SizeNS);
		}
		private void expandToggle_Checked(object sender, RoutedEventArgs e) {
			// The height before collapsing is kept so expandToggle_Unchecked can restore it.
			originalSize = gapFillingSessionControl.ActualHeight;

			gapFillingSessionControl.Height = 0;
			expandToggleButton.Content = @"/\";
		}

		private void expandToggle_Unchecked(object sender, RoutedEventArgs e) {
			gapFillingSessionControl.Height = originalSize;
			expandToggleButton.Content = @"\/";
		}

		/// <summary>
		/// Holds the height captured by expandToggle_Checked; it is 0 until the control has been
		/// collapsed once.
		/// </summary>
		private double originalSize;
		#endregion ResizeControl
	}
}
