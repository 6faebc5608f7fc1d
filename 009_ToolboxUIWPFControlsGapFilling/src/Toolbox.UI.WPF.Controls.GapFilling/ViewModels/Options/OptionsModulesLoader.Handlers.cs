/*
 * Links the option nodes to what they do: a group node opens its subtree only after its validation
 * check passes, while most other nodes forward to a method of the partial class, often with null
 * as the command parameter. Each Request handler has an Enabled predicate beside it that decides
 * whether the node can run. Many predicates share StateIsIdle, so a node stays off while the
 * chemical list is missing or a task is running on it. The read-across option is the only handler
 * that asks the user for a value and passes it to the gap filling session.
 */
using System.Linq;
using System.Windows;
using RENDALOR.Localization;
using Toolbox.General.Predictions;
using Toolbox.UI.WP.GapFilling.Common;
using Toolbox.UI.WPF.Controls.GapFilling.Properties;

namespace Toolbox.UI.WPF.Controls.GapFilling.ViewModels.Options
{
    /// <summary>
    /// The handlers that <see cref="Initialize"/> wires the option nodes to: each one hands the option on to the method
    /// of the partial class that handles it under another name.
    /// </summary>
    public partial class OptionsModulesLoader
    {
        #region Option Group Handlers

        private void EditCalculationOptionsRequest() => ToggleSubtree(CalculationOptions);

        /// <summary>
        /// A failed validation leaves the current subtree and every node's selection unchanged.
        /// </summary>
        private void DescriptorsDataRequest()
        {
            if (ValidateDescriptorViewActivation())
            {
                ToggleSubtree(DescriptorsData);
            }
        }

        private void FilterDataRequest()
        {
            if (ValidateFilterDataViewActivation())
            {
                ToggleSubtree(SelectFilterData);
            }
        }

        private void ModelQSARRequest()
        {
            if (ValidateModelQsarViewActivation())
            {
                ToggleSubtree(ModelQSAR);
            }
        }

        private void GapFillingApproachRequest()
        {
            if (ValidateGapFillingViewActivation())
            {
                ToggleSubtree(GapFillingApproach);
            }
        }

        private void MiscellaneousRequest() => ToggleSubtree(Miscellaneous);

        private void VisualOptionsRequest() => ToggleSubtree(VisualOptions);

        private void InformationRequest() => ToggleSubtree(Information);

        /// <summary>
        /// A group of options can be opened while the list's state is not being made anew.
        /// </summary>
        private bool StateIsIdle() => ViewModel?.ChemicalList != null && !ViewModel.ChemicalList.IsTaskRunning;

        /// <summary>
        /// These four group nodes are enabled by the same idle test, so all of them turn on and off
        /// together.
        /// </summary>
        private bool DescriptorsDataOptionEnabled() => StateIsIdle();

        private bool FilterDataOptionEnabled() => StateIsIdle();

        private bool ModelQSAROptionEnabled() => StateIsIdle();

        private bool GapFillingApproachEnabled() => StateIsIdle();

        /// <summary>
        /// Opens the children of a group of options (or closes them when open).
        /// </summary>
        private void ToggleSubtree(OptionNode node)
        {
            // ViewModel is dereferenced without a null check here, unlike in StateIsIdle, so a
            // subtree can be toggled only once a view model is set.
            ViewModel.CurrentSubtree = node;
            // The comparison reads CurrentSubtree back after its setter has run, so IsSelected
            // follows whatever the view model kept: true when it still holds this node.
            node.IsSelected = ViewModel.CurrentSubtree == node;
        }

        #endregion

        #region Marking Handlers

        /// <summary>
        /// The marking handlers pair a Request, which runs a command, with an Enabled, which runs
        /// that command's can-execute check. Most of them pass null because the option node has no
        /// command parameter to give.
        /// </summary>
        private void MarkChemicalsByDescrRequest() => VisualizeMultipleDescriptors();

        private bool MarkChemicalsByDescrEnabled() => LineModelIsActive(null);

        private void FilterPointsRequest() => PerformSelect();

        private void ClearExistingMarksRequestAsync() => ExecuteClearMarkedPoints(null);

        private bool ClearExistingMarksEnabled() => CanClearMarkedPoints(null);

        private void MarkFocusedChemicalRequest() => ExecuteMarkNodesInProfile(null);

        private bool MarkFocusedChemicalEnabled() => EnableMarkNodesInProfile(null);

        private void RemoveMarkedPointsRequest() => RemoveAllMarkedData();

        private bool RemoveMarkedPointsEnabled() => CanExecuteMarkChemicals(null);

        private void SubcategorizeRequestAsync() => ViewModel.RaiseSubcategorizeRequested();

        private bool SubcategorizeEnabled() => LineModelIsActive(null);

        private void MarkChemicalsByWSRequestAsync() => ExecuteMarkChemicalsByWs(null);

        private bool MarkChemicalsByWSEnabled() => CanExecuteMarkChemicalsByWs(null);

        private void MarkOutliersRequest() => ExecuteSetMarkOutliersInGraph(null);

        private bool MarkOutliersEnabled() => CanExecuteSetMarkOutliersInGraph(null);

        #endregion

        #region Approach and Descriptor Handlers

        /// <summary>
        /// The two approach handlers differ only in the approach value they hand to the view model.
        /// </summary>
        private void ReadAcrossRequest() => ViewModel.ApplyPredictionApproach(ToolboxPredictionApproach.ReadAcross);

        private void TrendAnalysisRequest() => ViewModel.ApplyPredictionApproach(ToolboxPredictionApproach.TrendAnalysis);

        private void ChangeDescriptorUnitsRequest() => ExecuteSelectUnitForSpecifiedSelectedXDescriptor(null);

        private bool ChangeDescriptorUnitsEnabled() => CanExecuteSelectUnitForSpecifiedSelectedXDescriptor();

        private void OpenDescriptorSettingsRequest() => OpenSettingsWindow();

        private void ShowSettingsWindow() => Recalculate();

        /// <summary>
        /// As an async void method it gives the caller no task to wait on, and an exception thrown
        /// after the await surfaces on the UI synchronization context.
        /// </summary>
        private async void CreateBinsRequestAsync() => await UpdateContinuousBins(ViewModel.ChemicalList);

        /// <summary>
        /// Bins can be made when the list is idle and at least one of the X and Y data is
        /// available.
        /// </summary>
        private bool CreateBinsRequestEnabled() => StateIsIdle() && (XDataAvailable() || YDataAvailable());

        private void SelectEndpointTreeDescriptorRequestAsync()
        {
            var dialog = new SelectEndpointDescriptorDialog(ViewModel.ChemicalList, DialogService);
            // The OK handler is subscribed before the dialog is shown, so a click during the
            // dialog reaches ExecuteSelectEndpointDescriptorCommand.
            dialog.OkButtonClicked += ExecuteSelectEndpointDescriptorCommand;
            DialogService.ShowDialog(dialog, WindowStartupLocation.CenterOwner);
        }

        private bool SelectEndpointTreeDescriptorRequestEnabled() => CanSelectDomainEndpoints();

        private void DataUsageOptionRequest() => ChangeDataUsage(0);

        private void LevelOfSignificanceRequest() => ChangeLevelOfSignificance(0);

        /// <summary>
        /// The level of significance can be changed only once the state holds a prediction.
        /// </summary>
        private bool LevelOfSignificanceEnabled() => ViewModel.ChemicalList.StateInformation.HasPrediction;

        private void UseTargetDataForPredictionRequest() => ExecuteUseTargetData(null);

        private bool UseTargetDataForPredictionEnabled() => CanUseTargetData(null);

        private void DontUseTargetDataForPredictionRequest() => ExecuteDontUseTargetData(null);

        private bool DontUseTargetDataForPredictionEnabled() => CanDontUseTargetData(null);

        /// <summary>
        /// The options of the read-across: the number of nearest analogues the prediction is the mean of.
        /// </summary>
        private async void PredictionApproachRequest()
        {
            var list = ViewModel.ChemicalList;
            // The current number of analogues is both the initial value in the input box and the
            // value the choice is compared with.
            var neighbours = list.StateEntryOption.PredictionOptions.neighbours;
            // For example, with 5 neighbours an entry of 3 goes on, while 5, 0 or a cancelled box
            // returns here and leaves the session unchanged.
            if (!DialogService.RequestInput(Lang.ResourceManager.Translate("PredictionApproachOptionsLabel"),
                    Lang.ResourceManager.Translate("PredictionApproachOptions.Description"), neighbours, out int chosen)
                || chosen < 1 || chosen == neighbours)
            {
                return;
            }

            // The session applies the new count to this list. A success shows nothing here, and a
            // failure shows the session's own error message under the translated title.
            var result = await list.ActiveGapFillingSession.ChangeNumberOfAnalogues(list, chosen);
            if (!result.Success)
            {
                DialogService.ShowMessage(result.ErrorMessage, Lang.ResourceManager.Translate("Message.Title"), null, TextAlignment.Center);
            }
        }

        /// <summary>
        /// This option is offered only while read-across is the approach, because only read-across
        /// uses a number of analogues.
        /// </summary>
        private bool PredictionApproachEnabled() =>
            StateIsIdle() && ViewModel.ChemicalList.StateEntryOption.PredictionOptions.approach == ToolboxPredictionApproach.ReadAcross;

        private void ActivateRecalcEquationRequestAsync() => ApplyRecalculatedEquation(0);

        private void DeactivateRecalcEquationRequestAsync() => ApplyOriginalEquation(0);

        #endregion

        #region Model Handlers

        /// <summary>
        /// The await lets the UI keep responding while the models are built; this method has no
        /// check of its own, so CanBuildModels is what gates it.
        /// </summary>
        private async void BuildModelRequestAsync() => await BuildModelAsync();

        private bool BuildModelEnabled() => CanBuildModels();

        private void SaveModelRequestAsync() => LoadSavedModel();

        /// <summary>
        /// A model can be saved once there is a prediction, and only until a saved model exists.
        /// </summary>
        private bool SaveModelEnabled() =>
            ViewModel.ChemicalList.StateInformation.HasPrediction && !ViewModel.ChemicalList.StateInformation.HasSavedModel;

        /// <summary>
        /// The domain can be saved as a category once the state lists at least one model chemical.
        /// </summary>
        private bool SaveDomainAsCategoryEnabled() => ViewModel.ChemicalList.StateInformation.ModelChemicalGuids.Any();

        private void ShowDomainRequestAsync() => ExplainDomain();

        private bool ShowDomainEnabled() => CanExplainDomain();

        /// <summary>
        /// Q2 is calculated for a model made by a fit (trend or QSAR).
        /// </summary>
        private bool CalculateQ2Enabled() =>
            StateIsIdle() && ViewModel.ChemicalList.StateInformation.HasPrediction
                          && ViewModel.ChemicalList.StateEntryOption.PredictionOptions.approach != ToolboxPredictionApproach.ReadAcross;

        #endregion

        #region View Handlers

        private void SetUnitsInFigureAsync() => ChangeFigureTitleUnit();

        /// <summary>
        /// The figure's units share the common can-execute check.
        /// </summary>
        private bool SetUnitsInFigureEnabled() => Common_CanExecute();

        private void CopyPictureInClientAsync() => ExecuteCopyPicture(null);

        private bool CopyPictureOptionEnabled() => CanCopyExecute(null);

        private void DetailsOfFocusedPointsRequest() => ExecuteChemicalDetailsRequested(null);

        private bool DetailsOfFocusedPointsEnabled() => CanExecuteChemicalDetailsRequested(null);

        private void DetailsOfFocusedChemicalRequest() => ExecuteViewChemicalProductDetails(null);

        private bool DetailsOfFocusedChemicalEnabled() => CanExecuteViewChemicalProductDetails(null);

        private void DetailsOfTargetRequest() => RequestTargetPointDetails(null);

        private bool DetailsOfTargetEnabled() => CanRequestTargetPointDetails(null);

        private void DifferencesToTargetRequest() => ShowComparisonOfDifferences();

        /// <summary>
        /// This node is gated by the detach check, not by a check of its own.
        /// </summary>
        private bool DifferencesToTargetEnabled() => CanExecuteDetachChemical(null);

        #endregion

        #region Option Node Methods

        /// <summary>
        /// The toggles of the options hand their state on to the active view.
        /// </summary>
        internal void EnableRegionSelection() => SelectionInRegion_Clicked(null);

        /// <summary>
        /// The options of the state changed: the option nodes ask again whether they can run.
        /// </summary>
        private void RefreshOptionNodes(object parameter) => ViewModel_PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(null));

        /// <summary>
        /// Gets the control the options work for.
        /// </summary>
        internal IExternalFillingContract Worker => Contract;

        /// <summary>
        /// These methods call the view's click handlers with a null sender, as if the matching
        /// toggle had been clicked.
        /// </summary>
        internal void ShowLegend() => TriggerLegend_Clicked(null);

        internal void ShowConfidenceRange() => ShowConfidenceIntervals_Clicked(null);

        internal void ShowAxisRangesOfView() => ShowAxisRanges_Clicked(null);

        #endregion
    }
}
