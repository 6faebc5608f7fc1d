/*
 * Holds the command handlers of the gap-filling options panel and, for most of them, a matching
 * Can predicate that enables the command. Each predicate reads the ViewModel's active model and
 * views and the chemical list's entry options and state information. Handlers show localized
 * messages or dialogs through DialogService, or hand the work to the ViewModel, the active
 * gap-filling session or Contract. Several handlers are async void, so whoever invokes them cannot
 * await or observe their result. UnitToSwitch is shared state: the unit handler assigns it just
 * before it runs the state switch.
 */
using System.ComponentModel;
using System.ComponentModel.Composition;
using System;
using System.Linq;
using RENDALOR.UI.WPF.Tools;
using Prism.Commands;
using Toolbox.Client.Declarations;
using Toolbox.UI.WP.GapFilling.Common;
using System;
using System.Threading.Tasks;
using System.Windows;
using Toolbox.General.Data;
using Toolbox.General.Predictions;
using Toolbox.Infrastructure.Services;
using System.Collections.Generic;
using Toolbox.UI.WPF.Controls.GapFilling.Models.GapFillingModels;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Options;
using Toolbox.Infrastructure;
using Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.Models;
using Toolbox.UI.WPF.Controls.GapFilling.Models;
using Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.ViewModels;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Views;
using Toolbox.UI.WPF.Controls.GapFilling.Properties;
using RENDALOR.UI.WPF.Controls.UoM.SelectConvertUnit;

namespace Toolbox.UI.WPF.Controls.GapFilling.ViewModels.Options;

/// <summary>
/// A helper class for initializing GapFilling modules. 
/// </summary>
public partial class OptionsModulesLoader : INotifyPropertyChanged, IOptionNodeContainer
{
    /// <summary>
    /// Picks the dialog's default unit from the selected X descriptor's unit. Without a selection
    /// it falls back to the first raw X descriptor, but only when that descriptor is file-sourced.
    /// For example, with no selection and a query-sourced first descriptor, defaultUnit stays null
    /// and the NoXDescriptor information message is shown.
    /// </summary>
    private void ExecuteSelectUnitForSpecifiedSelectedXDescriptor(object a)
    {
        RENDALOR.UoM.Interfaces.IUnitInfo defaultUnit = null;

        if (ViewModel.SelectedDescriptorX != null)
        {
            defaultUnit = ViewModel.SelectedDescriptorX.Units;
        }
        else
        {
            var rawXDescriptors = ViewModel.ChemicalList.StateEntryOption.XDescriptors;
            if (rawXDescriptors != null && rawXDescriptors.Any() && rawXDescriptors.First().Item1.SourceType == EnGfDataSourceType.File)
            {
                // The cast relies on the SourceType check just above: file-sourced options here
                // are expected to be ClientDataSourceOptions.
                defaultUnit = ((ClientDataSourceOptions)rawXDescriptors.First().Item1).DataOptions.Unit;
            }
        }

        if (defaultUnit is not null)
        {
            // When a unit exists but no model is active, nothing happens and no message is shown.
            if (ViewModel.ActiveModel is not null)
            {
                // In the external confirmation view the unit switch is skipped silently.
                if (ViewModel.ActiveView.StateViews == EnGfStateViewTypes.ExternalConfirmation)
                {
                    return;
                }

                var unitWindow = new SelectDefaultUnitWindow(defaultUnit, null);

                if (DialogService.ShowDialog(unitWindow, WindowStartupLocation.CenterScreen))
                {
                    var unit = unitWindow.SelectedToUnit;
                    // Confirming the dialog without a target unit leaves the state unchanged.
                    if (unit is null)
                    {
                        return;
                    }

                    // The switch runs on a thread-pool thread. UnitToSwitch is assigned inside the
                    // same delegate, before ExecuteSwitchStateCommand is awaited, which keeps that
                    // order. The task returned by Task.Run is not awaited, so exceptions from the
                    // switch never reach this handler.
                    Task.Run(async () =>
                    {
                        UnitToSwitch = unit;
                        await ExecuteSwitchStateCommand();
                    });
                }
            }
        }
        else
        {
            DialogService.ShowMessage(RENDALOR.Localization.ResourceManagerExtensions.Translate(Lang.ResourceManager, "NoXDescriptor"), RENDALOR.Localization.ResourceManagerExtensions.Translate(Lang.ResourceManager, "Message.Information"));
        }
    }

    /// <summary>
    /// Availability depends only on an active model. The command can therefore be enabled while the
    /// execute path still returns early for the external confirmation view or shows the
    /// no-descriptor message.
    /// </summary>
    private bool CanExecuteSelectUnitForSpecifiedSelectedXDescriptor()
    {
        return ViewModel.ActiveModel != null;
    }

    /// <summary>
    /// Ignores its argument and only shows the choose-descriptor warning, the same message as
    /// ShowChooseDescriptorFirstMessage.
    /// </summary>
    private async void ExecuteViewDetailsOfEndpointDescriptor(object a)
    {
        DialogService.ShowMessage(RENDALOR.Localization.ResourceManagerExtensions.Translate(Lang.ResourceManager, "ChooseDescriptorFirst"), RENDALOR.Localization.ResourceManagerExtensions.Translate(Lang.ResourceManager, "Message.Warning"));
    }

    private void ShowChooseDescriptorFirstMessage()
    {
        DialogService.ShowMessage(RENDALOR.Localization.ResourceManagerExtensions.Translate(Lang.ResourceManager, "ChooseDescriptorFirst"), RENDALOR.Localization.ResourceManagerExtensions.Translate(Lang.ResourceManager, "Message.Warning"));
    }

    private void ExecuteViewDetails()
    {
        DialogService.ShowMessage(RENDALOR.Localization.ResourceManagerExtensions.Translate(Lang.ResourceManager, "ClickPredictionButtonPrompt"), RENDALOR.Localization.ResourceManagerExtensions.Translate(Lang.ResourceManager, "Message.Warning"));
    }

    private async void OnSelectModelClick(object a)
    {
        await UpdateModelForChoice(a);
    }

    /// <summary>
    /// Enabled only when at least one X descriptor is query-sourced and one of the two
    /// model-selection checks passes. XDescriptors must be non-null here, because it is enumerated
    /// without a check.
    /// </summary>
    private bool CanSelectModel()
    {
        var justAQuery = this.ViewModel.ChemicalList.StateEntryOption.XDescriptors.Any(a => a.Item1.SourceType == EnGfDataSourceType.Query);
        return (justAQuery && (this.IsModelSelectionAvailable() || this.IsQueryModelSelectionAvailable()));
    }

    /// <summary>
    /// The dialog is shown modelessly, so the OK handler runs later. It first sets the domain
    /// endpoint on the session. Only after that, and only if the user asked to view a selected
    /// model that is set, does it open prediction details.
    /// </summary>
    private void OnSelectDomainEndpointsClick(object a)
    {
        var selectEndpointDomainDialog = new SelectEndpointDescriptorDialog(ViewModel.ChemicalList, DialogService);
        selectEndpointDomainDialog.OkButtonClicked += async (sender, args) =>
        {
            await ViewModel.ActiveGapFillingSession.SetDomainEndpoint(selectEndpointDomainDialog.SelectedDescriptor, ViewModel.ChemicalList, true);
            if (selectEndpointDomainDialog.ViewSelectedModel && selectEndpointDomainDialog.SelectedModel is not null)
            {
                ViewModel.ShowPredictionDetails();   //show prediction details for initial model
            }
        };
        DialogService.Show(selectEndpointDomainDialog, WindowStartupLocation.CenterScreen);
    }

    /// <summary>
    /// Disabled for mixture prediction approaches.
    /// </summary>
    private bool CanSelectDomainEndpoints()
    {
        return !Toolbox.General.Predictions.PredictionApproachHelper.IsMixtureApproach(ViewModel.ChemicalList.StateEntryOption.PredictionOptions.approach);
    }
    /// <summary>
    /// Does nothing when the chemical list has no active session; otherwise passes a null approach
    /// to ChangePredictionOption.
    /// </summary>
    private async void ExecuteRemoveEndpointInformation(object a)
    {
        if (ViewModel.ChemicalList.ActiveGapFillingSession is null)
        {
            return;
        }

        await ViewModel.ChangePredictionOption(null, ViewModel.ChemicalList);
    }

    /// <summary>
    /// Re-applies the current approach with both trailing flags set to true, rather than choosing a
    /// new approach.
    /// </summary>
    private async Task ExecuteChangeFilter()
    {
        await ViewModel.ChangePredictionOption(ViewModel.ChemicalList.StateEntryOption.PredictionOptions.approach, ViewModel.ChemicalList, true, true);
    }

    /// <summary>
    /// Available only under the local-model approach and when the state reports that a model can be
    /// built.
    /// </summary>
    private bool CanChangeFilter()
    {
        return ViewModel.ChemicalList.StateEntryOption.PredictionOptions.approach == ToolboxPredictionApproach.LocalModel &&
                ViewModel.ChemicalList.StateInformation.CanBuildModel;
    }

    private async void ExecuteBuildQsarModel(object a)
    {
        await BuildQsarModel();
    }

    /// <summary>
    /// The swap flag is read before the guard. CanBuildModels requires the same two conditions plus
    /// a non-local-model approach, so with unchanged state the flag is true once the guard passes.
    /// </summary>
    private async Task BuildQsarModel()
    {
        var isSessionSwapRequired = !this.ViewModel.ChemicalList.StateInformation.HasSavedModel && this.ViewModel.ChemicalList.StateInformation.HasPrediction;

        if (!CanBuildModels())
        {
            return;
        }
        if (isSessionSwapRequired)
        {
            // For a non-intern session the list name is cleared first, the copy simulates the next
            // selection step, and the states are emptied afterwards. An intern session is copied
            // without those two extra steps, using the current approach as the reset approach.
            var doNotSeedChemicalList = !ViewModel.ChemicalList.ActiveGapFillingSession.IsIntern;
            if (doNotSeedChemicalList)
            {
                ViewModel.ChemicalList.Name = null;  //otherwise removing the user query is not possible, because listeners still obk its name!
            }

            await ViewModel.ChemicalList.ActiveGapFillingSession.CreateCopyFrom(ViewModel.ChemicalList, simulateNextSelectionStep: doNotSeedChemicalList, resetApproach: this.ViewModel.ChemicalList.StateEntryOption.PredictionOptions.approach);

            if (doNotSeedChemicalList)
            {
                ViewModel.ChemicalList.ActiveGapFillingSession.EmptyStates(ViewModel.ChemicalList);
            }
        }
    }

    /// <summary>
    /// Worked example: with a prediction, no saved model and approach DatapointMedian the result is
    /// true; the same state with LocalModel gives false.
    /// </summary>
    private bool CanBuildModels()
    {
        var approach = ViewModel.ChemicalList.StateEntryOption.PredictionOptions.approach;
        return !ViewModel.ChemicalList.StateInformation.HasSavedModel && ViewModel.ChemicalList.StateInformation.HasPrediction && approach != ToolboxPredictionApproach.LocalModel;
    }

    /// <summary>
    /// Reads the approach from StateInformation.PredictionOptions, whereas CanBuildModels reads it
    /// from StateEntryOption.PredictionOptions.
    /// </summary>
    private bool CanUsePredictionWithoutLocalModel()
    {
        return ViewModel.ChemicalList.StateInformation.HasPrediction && ViewModel.ChemicalList.StateInformation.PredictionOptions.approach != ToolboxPredictionApproach.LocalModel;
    }

    private void ShowNoDomainToExplainMessage()
    {
        DialogService.ShowMessage(RENDALOR.Localization.ResourceManagerExtensions.Translate(Lang.ResourceManager, "QSARNoDomainToExplain.Message"), RENDALOR.Localization.ResourceManagerExtensions.Translate(Lang.ResourceManager, "InformationMessage.Title"));
    }

    private bool CanExplainDomain()
    {
        return ViewModel.ChemicalList.StateInformation.HasPrediction;
    }

    /// <summary>
    /// Under the local-model approach the user must confirm a model build, and declining does
    /// nothing. Otherwise the session's ChangeUsageOfTargetData runs, with an empty continuation
    /// scheduled on the current synchronization context. The body matches ExecuteDontUseTargetData,
    /// so the direction of the change is not decided here.
    /// </summary>
    private void ExecuteUseTargetData(object a)
    {
        if (ViewModel.ChemicalList.StateEntryOption.PredictionOptions.approach == ToolboxPredictionApproach.LocalModel)
        {
            if (DialogService.Confirm(RENDALOR.Localization.ResourceManagerExtensions.Translate(Lang.ResourceManager, "BuildModelRequest"), RENDALOR.Localization.ResourceManagerExtensions.Translate(Lang.ResourceManager, "BuildModelRequestTitle"), false, textAlignment: TextAlignment.Center, 550, 200))
            {
                ViewModel.ChemicalList.ActiveGapFillingSession.BuildModel(ViewModel.ChemicalList, null, true);
            }
        }
        else
        {
            ViewModel.ChemicalList.ActiveGapFillingSession.ChangeUsageOfTargetData(ViewModel.ChemicalList).ContinueWith(task =>
            {
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }
    }

    /// <summary>
    /// Enabled only when target-data usage is explicitly false and no comparing diagram view is
    /// open; a null value disables the command.
    /// </summary>
    private bool CanUseTargetData(object a)
    {
        if (this.ViewModel.Views.Any(v => v.StateViews == GapFillingView.ComparingDiagramView))
        {
            return false;
        }

        return ViewModel.ChemicalList.StateInformation.PredictionOptions.useTargetData.HasValue && !ViewModel.ChemicalList.StateInformation.PredictionOptions.useTargetData.Value;
    }

    private void ExecuteDontUseTargetData(object a)
    {
        if (ViewModel.ChemicalList.StateEntryOption.PredictionOptions.approach == ToolboxPredictionApproach.LocalModel)
        {
            if (DialogService.Confirm(RENDALOR.Localization.ResourceManagerExtensions.Translate(Lang.ResourceManager, "BuildModelRequest"), RENDALOR.Localization.ResourceManagerExtensions.Translate(Lang.ResourceManager, "BuildModelRequestTitle"), false, textAlignment: TextAlignment.Center, 550, 200))
            {
                ViewModel.ChemicalList.ActiveGapFillingSession.BuildModel(ViewModel.ChemicalList, null, true);
            }
        }
        else
        {
            ViewModel.ChemicalList.ActiveGapFillingSession.ChangeUsageOfTargetData(ViewModel.ChemicalList).ContinueWith(task =>
            {
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }
    }

    /// <summary>
    /// Mirror of CanUseTargetData: needs usage explicitly true and no free list view open.
    /// </summary>
    private bool CanDontUseTargetData(object a)
    {
        if (this.ViewModel.Views.Any(v => v.StateViews == GapFillingView.FreeListView))
        {
            return false;
        }

        return ViewModel.ChemicalList.StateInformation.PredictionOptions.useTargetData.HasValue && ViewModel.ChemicalList.StateInformation.PredictionOptions.useTargetData.Value;
    }

    private bool HasActiveModel(object a)
    {
        return this.ViewModel.ActiveModel != null;
    }

    /// <summary>
    /// Acts only in a cartesian point view whose active model is a LineViewControl. It requests
    /// details for the active points whose ChemId equals the selected cell's chemical id, so
    /// several points of one chemical can be sent together.
    /// </summary>
    private void ExecuteViewChemicalProductDetails(object a)
    {
        if (ViewModel.ActiveView is not CartesianPointView)
        {
            return;
        }

        if (this.ViewModel.ActiveModel is not LineViewControl pointsModel)
        {
            return;
        }

        // DataMatrix and its SelectedCell must be set when this line runs.
        // CanExecuteViewChemicalProductDetails checks SelectedCell before it enables the command.
        var chemicalId = this.DataMatrix.SelectedCell.Chemical.Id;
        if (DataMatrix is not null && DataMatrix.SelectedCell is not null)
        {
            Contract.RequestPointDetails(pointsModel.ActivePoints.Where(a => { return a.ChemId == chemicalId; }), ViewModel.ChemicalList);
        }
    }

    /// <summary>
    /// Does not check the active view, so the command can be enabled while the execute path returns
    /// early outside a cartesian point view.
    /// </summary>
    private bool CanExecuteViewChemicalProductDetails(object a)
    {
        return this.DataMatrix.SelectedCell is not null && this.ViewModel.ActiveModel is LineViewControl;
    }

    private async void ExecuteMarkChemicals(object a)
    {
        await ViewModel.ChemicalList.ActiveGapFillingSession.ModifyPointSelection(ViewModel.ChemicalList);
    }

    /// <summary>
    /// Needs a line view with at least one marked point; the as cast yields null for any other
    /// model type, which disables the command.
    /// </summary>
    private bool CanExecuteMarkChemicals(object a)
    {
        LineViewControl lineView = this.ViewModel.ActiveModel as LineViewControl;
        return this.ViewModel.ActiveModel is not null && lineView is not null && lineView.MarkedPoints.Count != 0;
    }

    /// <summary>
    /// Repeats the CanExecuteDetachChemical rule, so the command detaches nothing even if its
    /// enabled state is stale. It needs exactly one focused point, and that point must not carry
    /// the Indicated flag.
    /// </summary>
    private async void ExecuteDetachChemical(object a)
    {
        List<CompoundPoint> results = null;

        if (this.ViewModel.ActiveModel is null)
        {
            return;
        }

        if (this.GetFocusedPoints(out results))
        {
            var point = results.FirstOrDefault();
            if (point is not null && results.Count == 1 && !point.FullState.HasFlag(PointState.Indicated))
            {
                await this.ViewModel.DetachChemical(point);
            }
        }
    }

    private bool CanExecuteDetachChemical(object a)
    {
        if (this.ViewModel.ActiveModel is null)
        {
            return false;
        }
        List<CompoundPoint> results;
        if (this.GetFocusedPoints(out results))
        {
            var point = results.FirstOrDefault();
            return point != null && results.Count == 1 && !point.FullState.HasFlag(PointState.Indicated);
        }
        return false;
    }

    private void ExecuteShowPredictionDetails(object a)
    {
        this.ViewModel.ShowPredictionDetails();
    }

    private bool CanExecuteShowPredictionDetails(object a)
    {
        return this.ViewModel.ActiveModel is LineViewControl;
    }

    private void ExecuteMarkChemicalsByWs(object a)
    {
        this.ViewModel.MarkChemicalsByWs();
    }

    /// <summary>
    /// Needs a line-view model and a target endpoint whose producer path contains the substring
    /// "Aquatic Toxicity", matched case-sensitively. TargetEndpoint and its Producer must be
    /// non-null.
    /// </summary>
    private bool CanExecuteMarkChemicalsByWs(object a)
    {
        var graphModel = this.ViewModel.ActiveModel as LineViewControl;
        return this.ViewModel.ActiveModel is not null && graphModel is not null && ViewModel.ChemicalList.TargetEndpoint.Producer.FullPath.Contains("Aquatic Toxicity");
    }

    private void ExecuteSetMarkOutliersInGraph(object a)
    {
        this.ViewModel.MarkOutliers();
    }

    private bool CanExecuteSetMarkOutliersInGraph(object a)
    {
        var graphModel = this.ViewModel.ActiveModel as LineViewControl;
        return this.ViewModel.ActiveModel is not null && graphModel is not null;
    }
    /// <summary>
    /// Median calculation and data reset both go through ApplyPredictionApproach, with
    /// DatapointMedian and NoPrediction respectively.
    /// </summary>
    private void ExecuteCalculateMedian(object a)
    {
        this.ViewModel.ApplyPredictionApproach(ToolboxPredictionApproach.DatapointMedian);
    }

    private void ExecuteResetData(object a)
    {
        this.ViewModel.ApplyPredictionApproach(ToolboxPredictionApproach.NoPrediction);
    }

    private async void ExecutePerformMedianImputation(object a)
    {

    }

    /// <summary>
    /// Handles an event about an error while constructing the prediction
    /// </summary>
    private void ErrorOccurancePredictionResultConstructedHandler(object sender, ErrorNotificationEventArgs a)
    {
        // Shows the event's error text unchanged, under a localized warning title.
        DialogService.ShowMessage(a.ErrorMessage, caption: RENDALOR.Localization.ResourceManagerExtensions.Translate(Lang.ResourceManager, "WarningMessage.Title"));
    }

    /// <summary>
    /// Disabled while any error view is open and for the local-model and QSAR-by-query approaches;
    /// every other approach enables it.
    /// </summary>
    private bool CanPerformMedianImputation(object a)
    {
        if (this.ViewModel.Views.Any(v => v.StateViews == GapFillingView.ErrorView))
        {
            return false;
        }

        var approach = ViewModel.ChemicalList.StateEntryOption.PredictionOptions.approach;
        return approach != ToolboxPredictionApproach.LocalModel && approach != ToolboxPredictionApproach.QsarByQuery;
    }

    private async void LoadXYDescriptorsList(object a)
    {
    }
}
