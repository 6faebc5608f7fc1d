/*
 * Holds the command handlers and can-execute checks behind the option nodes of a gap-filling view.
 * Each handler reads the ViewModel's active view or active model and copies the matching option
 * node's IsActive flag into it, or opens a dialog. The dialogs change the session's confidence
 * level, Y data aggregation or QSAR equation. Each such change goes through
 * ChemicalList.ActiveGapFillingSession and is followed by a view invalidation or an option node
 * refresh. Small nested types wrap aggregations, profilers and descriptors with display text for
 * selection lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.GapFilling;
using Toolbox.Docking.Client.Services;
using Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.ViewModels;
using Toolbox.UI.WPF.Controls.GapFilling.Models.GapFillingModels;
using Toolbox.UI.WPF.Controls.GapFilling.Properties;
using Toolbox.UI.WP.GapFilling.Common;
using RENDALOR.Toolbox.CS.Declarations.GapFilling;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Views;
using RENDALOR.UI.WPF.Tools.Controls;
using RENDALOR.UI.WPF.Tools;
using RENDALOR.UI.WPF.Tools.Dialogs;
using RENDALOR.Localization;
using Toolbox.UI.WPF.Controls.GapFilling.Models;
using Toolbox.General.Data;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.Models;
using RENDALOR.UoM.Interfaces;
#pragma warning disable 4014
#pragma warning disable 1998

namespace Toolbox.UI.WPF.Controls.GapFilling.ViewModels.Options
{
    public partial class OptionsModulesLoader : INotifyPropertyChanged, IOptionNodeContainer
    {
        /// <summary>
        /// Requests the details of the active points that belong to the target chemical.
        /// </summary>
        /// <param name="a"></param>
        private void RequestTargetPointDetails(object a)
        {
            // Acts only when the active view is a CartesianPointView and the active model is a
            // LineViewControl; in every other case the request is silently skipped.
            if (ViewModel.ActiveView is CartesianPointView)
            {
                var model = ViewModel.ActiveModel as LineViewControl;
                if (model != null)
                {
                    Guid id = ViewModel.ChemicalList.TargetChemical.ChemRef.Id;
                    // Keeps only the active points whose ChemId equals the target chemical's id;
                    // the Where is deferred, so filtering happens when Contract enumerates the
                    // points.
                    var points = model.ActivePoints
                        .Where(a1 => a1.ChemId == id);
                    Contract.RequestPointDetails(points, ViewModel.ChemicalList);
                }
            }
        }

        /// <summary>
        /// Checks only the model type; the CartesianPointView check is made later, inside
        /// RequestTargetPointDetails.
        /// </summary>
        private bool CanRequestTargetPointDetails(object a)
        {
            return ViewModel.ActiveModel is LineViewControl;
        }

        #region Command Authorization

        /// <summary>
        /// Reads property a from this instance, so a must be a non-indexed property readable on
        /// this type.
        /// </summary>
        private object FilterValues(PropertyInfo a) => a.GetValue(this);

        private void MarkFocusedPoints_Clicked(object a)
        {
            ViewModel.MarkFocusedPoints();
        }

        /// <summary>
        /// The parameter-taking overload ties availability to StateIsIdle; the parameterless
        /// overload further down instead requires an active model.
        /// </summary>
        private bool Common_CanExecute(object a)
        {
            return StateIsIdle();
        }

        private void InvertMarkedPoints_Clicked(object a)
        {
            ViewModel.InvertMarkedPoints();
        }

        private bool LineModelIsActive(object a)
        {
            return ViewModel.ActiveModel is LineViewControl;
        }

        /// <summary>
        /// Copies the SelectionInRegion node's IsActive flag into the model and dereferences
        /// ActiveModel without a null check.
        /// </summary>
        private void SelectionInRegion_Clicked(object a)
        {
            var model = ViewModel.ActiveModel;
            model.IsSelectionEnabled = SelectionInRegion.IsActive;
        }

        private bool SelectionInRegion_CanExecute()
        {
            return ViewModel.ActiveModel is LineViewControl;
        }
        
        private void TriggerLegend_Clicked(object a)
        {
            var model = ViewModel.ActiveModel;
            // The plot is invalidated after the flag changes so that the legend toggle becomes
            // visible.
            model.PlotModel.IsLegendVisible = TriggerLegend.IsActive;
            model.PlotModel.InvalidatePlot(false);
        }

        private bool Common_CanExecute()
        {
            return ViewModel.ActiveModel != null;
        }

        private void ShowConfidenceIntervals_Clicked(object a)
        {
            // Models that are not LineViewControl ignore the toggle because the failed cast yields
            // null.
            var model = ViewModel.ActiveModel as LineViewControl;
            if (model != null)
            {
                model.ShowConfidenceRange = ShowConfidenceIntervals.IsActive;
            }
        }

        private bool ShowConfidenceIntervals_CanExecute()
        {
            return ViewModel.ActiveModel is LineViewControl;
        }

        private void ShowAxisRanges_Clicked(object a)
        {
            ViewModel.AxisRangesIsActive = ShowAxisRanges.IsActive;
        }

        private bool CanExport()
        {
            // Exporting needs an active view that also reports itself as plottable.
            return (ViewModel.ActiveView != null) && ViewModel.ActiveView.IsPlottable();
        }

        private void CreateComparingView_Clicked(object a)
        {
            // Takes the first active view that is a CartesianPointView; if there is none, nothing
            // is created.
            var model = (from v1 in ViewModel.Views
                         where v1.IsActive
                         select v1).OfType<CartesianPointView>().FirstOrDefault();
            if (model != null)
            {
                var views = (from v1 in ViewModel.Views
                             where v1.IsComparingView
                             select v1).ToArray();
                // A comparing view is created only when none exists yet, whether or not that view
                // is active.
                if (views.Length == 0)
                {
                    // The new view shares the source view's ClientServerView. Its axes get an
                    // empty caption and no unit but keep the source's value type and category
                    // lines.
                    var newView = new CartesianPointView(model.ClientServerView, 8)
                    {
                        StateViews = EnGfStateViewTypes.ComparingDiagram,
                        XAxis = new ViewAxis("", NoUnit.NoUnitInfo(), model.XAxis.DataValueType, model.XAxis.CategoryLines, EnGfStateViewTypes.ComparingDiagram),
                        YAxis = new ViewAxis("", NoUnit.NoUnitInfo(), model.YAxis.DataValueType, model.YAxis.CategoryLines, EnGfStateViewTypes.ComparingDiagram),
                        AllDescriptors = ViewModel.AllDescriptors,
                        IsNotHidden = true
                    };
                    ViewModel.Views.Add(newView);
                    // Setting ActiveView makes the new comparing view the one shown.
                    ViewModel.ActiveView = newView;
                }

            }
        }

        private bool CanComparingViewCreated(object a)
        {
            // Returns false only when a comparing view is currently active; a comparing view that
            // exists but is not active leaves the command enabled.
            return !ViewModel.Views.Where(v1 => v1.IsComparingView).Any(v1 => v1.IsActive);
        }

        private void ViewOptions_Clicked(object a)
        {
            CartesianPointView view = ViewModel.ActiveView as CartesianPointView;
            if (view == null)
                return;
            // Starts from default options for the current state entry. Only the active view type
            // then gets its ranges overwritten with the axes' actual extents, so the refresh keeps
            // the visible zoom while other view types fall back to defaults.
            GfViewsOptions options = GfViewsOptions.GetDefaultViewOptions(ViewModel.ChemicalList.StateEntryOption);

            // get current selected state
            EnGfStateViewTypes stateViewType = view.ClientServerView.ViewType;

            // update all views to fresh state (with current values of this view)
            options.Views[stateViewType].XMin = view.Model.XAxis.ActualMinimum;
            options.Views[stateViewType].XMax = view.Model.XAxis.ActualMaximum;
            options.Views[stateViewType].YMin = view.Model.YAxis.ActualMinimum;
            options.Views[stateViewType].YMax = view.Model.YAxis.ActualMaximum;

            // GfView is cleared before InvalidateViews receives the rebuilt options.
            ViewModel.ChemicalList.GfView = null;
            ViewModel.InvalidateViews(this, new GapFillViewsEventArg(ViewModel.ChemicalList, options));
        }

        private bool ViewOptions_CanExecute()
        {
            return ViewModel.ActiveView is CartesianPointView;
        }

        #endregion

        private void ExecuteIfActivated(OptionNode node)
        {
            // Runs a node's command only when the node can be activated, is active and its command
            // allows execution. The children are passed to InvalidateActivated whatever the
            // parent's state.
            if (node.CanBeActivated && node.IsActive && node.CommandAction.CanExecute(null))
            {
                node.CommandAction.Execute(null);
            }
            InvalidateActivated(node.Children);
        }

        async void ChangeLevelOfSignificance(int _)
        {
            // The int argument is ignored; the dialog starts from the session's current confidence
            // level.
            double confidenceLevel = ViewModel.ChemicalList.StateInformation.PredictionOptions.confidenceLevel;

            // The input box is bounded to the range 0 to 1.
            var txtBox = new FloatingPointControl(confidenceLevel, 0, 1, false) { Margin = new Thickness(5, 0, 0, 0) };
            txtBox.InputErrorCaught += LevelOfSignificanceBox_InputErrorCaught;
           
            var dlg = new OkCancelDialog
            {
                Width = 350,
                RequestConfirmOnExit = false,
                Height = 150,
                Title = Lang.ResourceManager.Translate("LevelOfSignificance.Dialog.Title"),
                ResizeMode = ResizeMode.NoResize,
                Content = new Grid
                {
                    Children =
                    {
                        new StackPanel
                        {
                            Margin = new Thickness(5),
                            Children =
                            {
                                new TextBlock
                                {
                                    Text = Lang.ResourceManager.Translate("LevelOfSignificance.Dialog.TextBlock"),
                                    HorizontalAlignment = HorizontalAlignment.Stretch,
                                },
                                txtBox,
                            }
                        }
                    }
                }
            };
            // Cancelling the dialog leaves the confidence level untouched.
            if (!DialogService.ShowDialog(dlg, WindowStartupLocation.CenterOwner))
                return;
            // Differences of 0.0001 or less count as no change; for example, 0.95 edited to
            // 0.95005 triggers no recalculation.
            if (Math.Abs(txtBox.CurrentValue - confidenceLevel) > 0.0001 )
            {
                await ViewModel.ChemicalList.ActiveGapFillingSession.ChangeConfidenceLevel(ViewModel.ChemicalList, txtBox.CurrentValue );
                ViewModel.InvalidateView();
            }
        }

        private async void ChangeDataUsage(int _)
        {
            IGapFillingStateList chemList = ViewModel.ChemicalList;
            if (chemList == null)
                return;
            // Offers only the aggregations relevant to the Y unit's value type. Each one is turned
            // into a display name with the invariant culture.
            IEnumerable<DataAggregationType> aggrTypes = GapFillingCalculationAggregation.GetAllRelevantAggregations(ViewModel.ChemicalList.StateEntryOption.YDataOptions.Unit.ValueType, true);
            var converter = new AggregationTypeConverter();
            IEnumerable<string> aggregationNames = aggrTypes.Select(a => (string)converter.Convert(a, typeof(string), null, System.Globalization.CultureInfo.InvariantCulture));
            // The current aggregation is converted for preselection. A null result falls back to
            // Mean.
            object selectedAggregation = converter.Convert(ViewModel.ChemicalList.StateInformation.YAggregation, typeof(DataAggregationType), null, System.Globalization.CultureInfo.InvariantCulture) ?? DataAggregationType.Mean;
            var dialog = new ChoiceDialog(aggregationNames, selectedAggregation);

            if (!DialogService.ShowDialog(dialog, WindowStartupLocation.CenterOwner))
                return;

            string newAggEntry = (string)dialog.Choice;
            // The baseline for comparison is the entry option's AggregationType, read through
            // Value, not StateInformation.YAggregation.
            var originalAggregation = chemList.StateEntryOption.YDataOptions.AggregationType.Value;
            var newAggregation = (DataAggregationType) converter.ConvertBack(newAggEntry, typeof(DataAggregationType), null, System.Globalization.CultureInfo.InvariantCulture);
            // Choosing the aggregation already in use only shows an information message naming it.
            if (newAggregation.Equals(originalAggregation))
            {
                DialogService.ShowMessage(string.Format(Lang.ResourceManager.Translate("DataUsageIsTheSame.Information"), DataAggregation.GetDataAggregationName(originalAggregation)),
                    Lang.ResourceManager.Translate("InformationMessage.Title"), null, TextAlignment.Center);
                return; // no change => no further actions
            }

            await ChangeAggregation(newAggregation);
        }

        /// <summary>
        /// Makes the active session use the QSAR's original equation.
        /// </summary>
        public async void ApplyOriginalEquation(int _)
        {
            // The continuation is scheduled on the UI synchronization context so that
            // RefreshOptionNodes touches the option nodes on the UI thread. It runs whether
            // ChangeQsarEquation succeeds or fails.
            await ViewModel.ChemicalList.ActiveGapFillingSession.ChangeQsarEquation(ViewModel.ChemicalList, false).ContinueWith(task =>
                RefreshOptionNodes(null), TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Makes the active session use the recalculated QSAR equation.
        /// </summary>
        public async void ApplyRecalculatedEquation(int _)
        {
            // Same as ApplyOriginalEquation but passes true, which selects the recalculated
            // equation.
            await ViewModel.ChemicalList.ActiveGapFillingSession.ChangeQsarEquation(ViewModel.ChemicalList, true).ContinueWith(task =>
                RefreshOptionNodes(null), TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Wraps an aggregation so that selection lists compare items by value and display its
        /// localized name.
        /// </summary>
        private class DataAggregationSelection
        {
            public readonly DataAggregationType Aggregation;

            public DataAggregationSelection(DataAggregationType aggregation)
            {
                Aggregation = aggregation;
            }

            /// <summary>
            /// Two selections are equal when their aggregations are equal; any other object type is
            /// never equal.
            /// </summary>
            public override bool Equals(object obj)
            {
                var other = obj as DataAggregationSelection;
                if (other != null)
                {
                    return Aggregation.Equals(other.Aggregation);
                }
                return false;
            }

            public override int GetHashCode()
            {
                // Uses the enum's integer value, so equal aggregations always give equal hash
                // codes, consistent with Equals.
                return (int)Aggregation;
            }

            public override string ToString()
            {
                return DataAggregation.GetDataAggregationName(Aggregation);
            }
        }

        /// <summary>
        /// Wraps a profiler so that a list shows its Caption; equality stays reference-based
        /// because Equals is not overridden.
        /// </summary>
        private class ProfilerSelectionItem
        {
            public readonly ProfilerToolboxObjectInfo Profiler;

            public ProfilerSelectionItem(ProfilerToolboxObjectInfo profiler)
            {
                Profiler = profiler;
            }

            public override string ToString()
            {
                return Profiler.Caption;
            }
        }

        private partial class FormattedDescriptor : INotifyPropertyChanged
        {
            /// <summary>
            /// Pairs a descriptor with the unit it is displayed in. Each property setter raises
            /// PropertyChanged so that bound views update.
            /// </summary>
            private Descriptor descriptor;
            private IUnitInfo unit;

            public FormattedDescriptor(Descriptor descriptor, IUnitInfo unit = null)
            {
                Descriptor = descriptor;
                // When no unit is given, the descriptor's own Units is used. The descriptor goes
                // through its property setter, while the unit is written straight to the field.
                this.unit = unit ?? descriptor.Units;
            }

            /// <summary>
            /// The empty delegate means PropertyChanged is never null, so OnPropertyChanged can
            /// invoke it without a check.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged = delegate { };

            public Descriptor Descriptor
            {
                get { return descriptor; }
                set
                {
                    descriptor = value;
                    OnPropertyChanged();
                }
            }

            public IUnitInfo Unit
            {
                get { return unit; }
                set
                {
                    unit = value;
                    OnPropertyChanged();
                }
            }

            public override string ToString()
            {
                // Displays only the descriptor's name, without the unit.
                return Descriptor.Name;
            }

            private void OnPropertyChanged([CallerMemberName] string property = "")
            {
                // CallerMemberName fills in the calling property's name; for example, the Unit
                // setter raises the event with "Unit".
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs(property));
            }
        }
    }
}
