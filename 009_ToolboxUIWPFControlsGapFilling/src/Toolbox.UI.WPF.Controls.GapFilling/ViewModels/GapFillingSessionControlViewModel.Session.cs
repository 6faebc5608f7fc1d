using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using RENDALOR.Localization;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.EntryOptions;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Options;
using RENDALOR.Toolbox.CS.Declarations.ListCreateOptions;
using RENDALOR.UI.WPF.Tools.Commands;
using Toolbox.Client.Declarations.GapFilling;
using Toolbox.General.Predictions;
using Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.Models;
using Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.ViewModels;
using Toolbox.UI.WPF.Controls.GapFilling.Properties;

namespace Toolbox.UI.WPF.Controls.GapFilling.ViewModels
{
    /// <summary>
    /// What the options of the session ask of the view model: the session of the list, switching the approach,
    /// making the state anew, and handing the options' toggles on to the active view.
    /// </summary>
    public partial class GapFillingSessionControlViewModel
    {
        /// <summary>
        /// Made on the first read of InitExpertModeCommand and kept after that, so every binding
        /// gets the same command instance.
        /// </summary>
        private Prism.Commands.DelegateCommand initExpertModeCommand;

        /// <summary>
        /// Gets the session of the gap filling list.
        /// </summary>
        public IGapFillingSession ActiveGapFillingSession => ChemicalList?.ActiveGapFillingSession;

        /// <summary>
        /// Gets the control the view model works for (the one <see cref="Initialize"/> was given).
        /// </summary>
        public IExternalFillingContract Contract => OptionsModuleLoader?.Worker;

        /// <summary>
        /// Gets a value indicating whether the list's state is being made anew.
        /// </summary>
        public bool IsBusy => IsFaded || ChemicalList == null || !string.IsNullOrEmpty(ChemicalList.RunningTaskName);

        /// <summary>
        /// Gets how descriptors of several sources are shown (the format of the names of external QSAR data).
        /// </summary>
        public MultipleDescriptorsBehavior MultipleBehavior { get; } = new MultipleDescriptorsBehavior();

        /// <summary>
        /// Gets how the data are filtered by their assessment outcomes (IAO) and by their uncertainty codes.
        /// </summary>
        public DataFactorBehavior FactorIAOBehavior { get; } = new DataFactorBehavior();

        /// <summary>
        /// This is kept apart from FactorIAOBehavior, so the uncertainty codes and the assessment
        /// outcomes each hold their own kept values.
        /// </summary>
        public DataFactorBehavior UncertaintyCodesBehavior { get; } = new DataFactorBehavior();

        /// <summary>
        /// Gets the command that shows all the options of the session (the expert mode)..
        /// </summary>
        public Prism.Commands.DelegateCommand InitExpertModeCommand => initExpertModeCommand ??= new Prism.Commands.DelegateCommand(() => IsExpanded = true);

        public void InvalidateView() => InvalidateView(null);

        /// <summary>
        /// Makes the state anew with the approach (the views follow the new state).
        /// </summary>
        public async void ApplyPredictionApproach(ToolboxPredictionApproach approach)
        {
            // The result is dropped here; a failure has already been shown to the user by
            // ChangePredictionOption.
            await ChangePredictionOption(approach, ChemicalList);
        }

        /// <summary>
        /// Makes the state of the list anew: with the approach given (null: with the entry options as they are).
        /// </summary>
        public async Task<CreateStateResult> ChangePredictionOption(ToolboxPredictionApproach? approach, Client.Declarations.IGapFillingStateList list,
            bool keepApproach = false, bool rebuild = false)
        {
            // The session is taken from the list given, not from ChemicalList, so a list other
            // than the shown one can be made anew. The list must not be null.
            var session = list.ActiveGapFillingSession;
            // A new approach is applied only if one is given and it is not being kept (or a
            // rebuild is asked for). Otherwise the state is copied, and the approach goes in as
            // resetApproach. For example, approach X with keepApproach true and rebuild false
            // copies with resetApproach X; a null approach always copies with null.
            var result = approach.HasValue && (!keepApproach || rebuild)
                ? await session.ChangeGapFillingApproach(list, approach.Value)
                : await session.CreateCopyFrom(list, resetApproach: approach);
            if (!result.Success)
            {
                ShowError(result.ErrorMessage);
            }

            // A failed result is still returned after it is shown, so callers can check Success
            // themselves.
            return result;
        }

        /// <summary>
        /// Takes the new state (made from new entry options), with the bins given.
        /// </summary>
        public async Task ChangeStateAsync(CreateStateResult newState, List<string> bins)
        {
            // Nothing happens for a null result, for entry options of another type, or when there
            // is no state list.
            if (newState?.NewLoadOption is GFStateEntryOptions entry && newState.StateList != null)
            {
                var list = newState.StateList;
                // ToList gives the state its own list, so later edits to the entry's list do not
                // reach it.
                list.StateEntryOption.XDescriptors = entry.XDescriptors.ToList();
                // Only whether any bins were given is stored: a null or empty list gives false.
                list.StateEntryOption.BinState = bins != null && bins.Count > 0;
                // The entry options are set before the copy is made, so the copy is built from
                // them.
                var result = await list.ActiveGapFillingSession.CreateCopyFrom(list);
                if (!result.Success)
                {
                    ShowError(result.ErrorMessage);
                }
            }
        }

        /// <summary>
        /// Sets the X descriptor of <paramref name="target"/> to the one of <paramref name="source"/> at the index (-1: all of them).
        /// </summary>
        public void SetClientDataSourceOptionsX(GFStateEntryOptions target, int index, GFStateEntryOptions source)
        {
            // An index out of range, negative or too high, copies them all. With three
            // descriptors, index 1 gives a one-item list holding the second, and index 5 gives all
            // three. source.XDescriptors must not be null.
            target.XDescriptors = index < 0 || index >= source.XDescriptors.Count
                ? source.XDescriptors.ToList()
                : new List<Tuple<GfDataSourceOptions, DataUseOptions>> { source.XDescriptors[index] };
        }

        /// <summary>
        /// Takes the chemical of the point out of the state (its data are removed).
        /// </summary>
        public async Task DetachChemical(CompoundPoint point)
        {
            // All data ids of the point go in one call. ChemicalList must be set.
            var result = await ChemicalList.ActiveGapFillingSession.RemoveData(ChemicalList, point.DataIds.ToList(), null, LastGfHistoryItem);
            if (!result.Success)
            {
                ShowError(result.ErrorMessage);
            }
        }

        /// <summary>
        /// Shows the details of the points of the target (the prediction).
        /// </summary>
        public void ShowPredictionDetails()
        {
            if (ActiveModel is LineViewControl lineView)
            {
                // Only points marked as the predicted target are sent. Nothing happens if the
                // active model is not a line view or there is no contract.
                Contract?.RequestPointDetails(lineView.ActivePoints.Where(p => p.HasState(PointState.IsPredictedTarget)), ChemicalList);
            }
        }

        /// <summary>
        /// The item is switched before the copy is made, so the new state is built with it. A
        /// failed result is not shown here; the caller gets the task.
        /// </summary>
        public Task SwitchActiveSubCategoryItem(SubcategorizationOptionsItem item)
        {
            ChemicalList.ActiveGapFillingSession.SwitchActiveSubCategoryItem(item);
            return ChemicalList.ActiveGapFillingSession.CreateCopyFrom(ChemicalList);
        }

        /// <summary>
        /// This and the next three hand the toggle on to OptionsModuleLoader. Unlike Contract, they
        /// read it with no null check.
        /// </summary>
        public void ExecuteEnableRegionSelectionCommand() => OptionsModuleLoader.EnableRegionSelection();

        public void ExecuteShowDiagramLegendCommand() => OptionsModuleLoader.ShowLegend();

        public void ExecuteShowConfidenceRangeCommand() => OptionsModuleLoader.ShowConfidenceRange();

        public void ExecuteShowAxisRangesCommand() => OptionsModuleLoader.ShowAxisRangesOfView();

        /// <summary>
        /// Shows the view of one descriptor against another.
        /// </summary>
        public void ExecuteShowIntercorrelationsCommand()
        {
            // Only the first view of this type is used; if there is none, nothing changes.
            var view = Views.FirstOrDefault(v => v.StateViews == RENDALOR.Toolbox.CS.Declarations.GapFilling.Views.EnGfStateViewTypes.Intercorrelation);
            if (view != null)
            {
                // A hidden view of this type is shown again before it is made active.
                view.IsNotHidden = true;
                ActiveView = view;
            }
        }

        /// <summary>
        /// Draws the active view again at its full range.
        /// </summary>
        public void ExecuteRedrawPlotCommand()
        {
            // With no active model there is nothing to redraw.
            if (ActiveModel == null)
            {
                return;
            }

            // The axes are reset first so the redraw uses the full range. Passing true makes the
            // plot update its data as well.
            ActiveModel.PlotModel.ResetAllAxes();
            ActiveModel.PlotModel.InvalidatePlot(true);
        }

        private void ShowError(string message)
        {
            // An empty or null message shows nothing.
            if (string.IsNullOrEmpty(message))
            {
                return;
            }

            // With no running application dispatcher the message is not shown. Invoke puts the
            // dialog on the UI thread, because callers may resume on another thread after an
            // await.
            if (Application.Current?.Dispatcher != null)
            {
                Application.Current.Dispatcher.Invoke(() => DialogService.ShowMessage(message, Lang.ResourceManager.Translate("Message.Title"), null, TextAlignment.Center));
            }
        }
    }

    /// <summary>
    /// How descriptors of several sources are shown.
    /// </summary>
    public class MultipleDescriptorsBehavior
    {
        public ExternalDataQsarNameFormat ExternalDataQsarActivationNameFormat { get; } = new ExternalDataQsarNameFormat();
    }

    /// <summary>
    /// The QSAR whose external data are shown under their own names.
    /// </summary>
    public class ExternalDataQsarNameFormat
    {
        /// <summary>
        /// Guid.Empty until set.
        /// </summary>
        public Guid QsarGuid { get; set; }
    }

    /// <summary>
    /// Which values of a data factor (assessment outcome, uncertainty code) the data are kept for.
    /// </summary>
    public class DataFactorBehavior
    {
        /// <summary>
        /// This list is get-only, so the chosen values are cleared and refilled in place and
        /// holders of the list see the change.
        /// </summary>
        public List<string> KeptValues { get; } = new List<string>();
    }
}
