/*
 * Handles the commands that change a chemical list's gap-filling state: switching descriptor
 * units, building a trend model, picking an endpoint descriptor, adding or removing descriptors,
 * and changing parameter lists. Most paths build a list or a Descriptor-to-options dictionary and
 * hand it to ViewModel.StartSwitchCalculatorDescriptors. The parameterless
 * ExecuteSwitchStateCommand reports a failed result by un-fading the view and showing a message,
 * while the dictionary overload throws instead. All of them read and mutate the shared
 * ViewModel.ChemicalList.StateEntryOption and ViewModel.ActiveDescriptors. The remaining members
 * forward UI events to subscribers through null-conditional invokes, so an event with no handler
 * does nothing.
 */
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Options;
using RENDALOR.Toolbox.CS.Declarations.ListCreateOptions;
using RENDALOR.Toolbox.CS.Declarations.Results;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using RENDALOR.UoM.Interfaces;
using OxyPlot;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using Timer = System.Timers.Timer;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.GapFilling;
using Toolbox.Docking.Client.Services;
using Toolbox.General;
using Toolbox.General.Data;
using Toolbox.General.EndpointTree.Endpoint;
using Toolbox.General.Extensions;
using Toolbox.General.Helper;
using Toolbox.General.Predictions;
using Toolbox.Infrastructure;
using Toolbox.UI.WP.GapFilling.Common;
using Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing;
using Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.Models;
using Toolbox.UI.WPF.Controls.GapFilling.Models;
using Toolbox.UI.WPF.Controls.GapFilling.Properties;

namespace Toolbox.UI.WPF.Controls.GapFilling.ViewModels.Options
{
    public partial class OptionsModulesLoader : INotifyPropertyChanged, IOptionNodeContainer
    {
        #region SwitchState
        /// <summary>
        /// Picks one of three branches. With no X descriptor selected, it switches on options built
        /// from the first XDescriptors entry with UnitToSwitch applied. Under the trend approach,
        /// it asks for confirmation and then builds a model. Otherwise it applies UnitToSwitch to
        /// the selected descriptor and switches all active descriptors. First() throws when
        /// XDescriptors is empty.
        /// </summary>
        private async Task ExecuteSwitchStateCommand()
        {
            RENDALOR.Toolbox.CS.Declarations.GapFilling.Options.GfDataSourceOptions state;

            if (ViewModel.SelectedDescriptorX == null)
            {
                state = new GfDataSourceOptions(ViewModel.ChemicalList.StateEntryOption.XDescriptors.First().Item1);
                // The unit is set before the switch call, so the calculator starts with
                // UnitToSwitch rather than the entry's default unit.
                state.DataOptions.Unit = UnitToSwitch;

                var res = await this.ViewModel.StartSwitchCalculatorDescriptors(new List<GfDataSourceOptions> { state });
                if(!res.Success)
                {
                    ViewModel.IsFaded = false;
                    DialogService.ShowMessage(res.ErrorMessage, Lang.GapFilling_NoNewStateAllowedWarning);
                }
            }
            else if (ViewModel.ChemicalList.StateEntryOption.PredictionOptions.approach == ToolboxPredictionApproach.Trend)
            {
                // If the user declines, nothing runs and IsFaded is left as it was.
                if (this.DialogService.Confirm(Lang.BuildModelRequest, Lang.BuildModelRequestTitle))
                {
                    // Client descriptors are converted to their server form first, because
                    // BuildModel takes the server-side descriptors.
                    var serverDescriptors = await GapFillingClientTools.ClientDescriptorToClinetServerDescriptor(this.OptionsService, ViewModel.ChemicalList, this.ViewModel.ActiveDescriptors);
                    var stateResult = await ViewModel.ChemicalList.ActiveGapFillingSession.BuildModel(ViewModel.ChemicalList, serverDescriptors);

                    if (!stateResult.Success)
                    {
                        ViewModel.IsFaded = false;
                        DialogService.ShowMessage(stateResult.ErrorMessage, Lang.GapFilling_NoNewStateAllowedWarning);
                        return;
                    }
                }
            }
            else
            {
                // Only the selected descriptor gets the new unit, but every active descriptor is
                // passed to the switch.
                ViewModel.SelectedDescriptorX.Units = UnitToSwitch;
                var res = await this.ViewModel.StartSwitchCalculatorDescriptors(this.ViewModel.ActiveDescriptors);
                if (!res.Success)
                {
                    ViewModel.IsFaded = false;
                    DialogService.ShowMessage(res.ErrorMessage, Lang.GapFilling_NoNewStateAllowedWarning);
                }
            }
        }

        /// <summary>
        /// Unlike the parameterless overload, a failed result throws through ThrowIfFialed.
        /// ExecuteRemoveDescriptors catches that exception; the other callers in this class let it
        /// propagate.
        /// </summary>
        public async Task ExecuteSwitchStateCommand(Dictionary<Descriptor, GfDataSourceOptions> selectedStates)
        {
            var res = await this.ViewModel.StartSwitchCalculatorDescriptors(selectedStates);
            res.ThrowIfFialed();
        }
        #endregion
        #region SelectEndpointDescriptor
        /// <summary>
        /// Handler raised by the endpoint dialog; sender must be a SelectEndpointDescriptorDialog
        /// or the cast throws. Being async void, any later exception is not returned to the raiser.
        /// </summary>
        private async void ExecuteSelectEndpointDescriptorCommand(object sender, EventArgs e)
        {
            SelectEndpointDescriptorDialog dialog = (SelectEndpointDescriptorDialog)sender;
            var endpoint = dialog.SelectedResultProducer as ITreeNodeEndpoint;

            if (endpoint == null)
            {
                DialogService.ShowMessage(Lang.NoEdpointSelected_Message, Lang.WarningMessage_Title);
                return;
            }

            var res = await this.DataUseService
                                    .GetDatDataDistribution(ViewModel.ChemicalList, new[] { endpoint });

            // A missing distribution result or missing options ends the command silently, leaving
            // the dialog open.
            if (res == null || res.Options == null)
            {
                return;
            }

            // An endpoint with zero remaining data ids gets a warning, and the dialog stays open
            // so another endpoint can be chosen.
            if (res.Options.RemainingDataIds.Count == 0)
            {
                DialogService.ShowMessage(Lang.NoDataPoints_Message, Lang.WarningMessage_Title);
                return;
            }

            var databases = this.EndpointController.GetSelectedDatabases();
            var query = endpoint.ToDesignation().ToDataPointQuery(true, databases);

            // Categorical units need the user to accept maximal data aggregation; declining
            // returns with the dialog still open.
            if (ToolboxGeneralDataTools.IsCategoricalData(res.Options.SelectedUnit))
            {
                if (!this.DialogService.Confirm(Lang.MaximalDataAggregation_Cinfirm_Message))
                {
                    return;
                }
            }

            // The dialog closes before the session call, so errors from that call appear in a
            // separate message box.
            dialog.Close();
            var state = await ViewModel.ChemicalList.ActiveGapFillingSession.SelectEndpointDescriptor(ViewModel.ChemicalList, query, endpoint.PathCaptions, res.Options);

            // Success is judged only by a non-blank ErrorMessage on the returned state.
            if (!string.IsNullOrWhiteSpace(state.ErrorMessage))
            {
                DialogService.ShowMessage(state.ErrorMessage, Lang.WarningMessage_Title);
            }
        }
        #endregion
        #region Descriptors
        #region Add NP
        /// <summary>
        /// Clears the X selection, then finds the first XDescriptors entry whose caption contains
        /// the given caption, ignoring case. For example, "group" matches "Periodic Table Group".
        /// Any active descriptor whose Name equals the caption exactly is cleaned first, and only
        /// the first such match.
        /// </summary>
        private async Task ExecuteSelectNP(string caption)
        {
            this.ViewModel.SelectedDescriptorX = null;
            var selected = this.ViewModel.ChemicalList.StateEntryOption.XDescriptors.FirstOrDefault(o => o.Item1.Caption.ToLowerInvariant().Contains(caption.ToLowerInvariant()));

            foreach (var descriptor in this.ViewModel.ActiveDescriptors)
            {
                if (descriptor.Name == caption)
                {
                    this.ExecuteCleanSelectedDescriptor(descriptor);
                    break;
                }
            }

            // Runs after the clean step, so the name check in SelectNpInternal no longer finds the
            // removed descriptor.
            await SelectNpInternal(selected);
        }

        /// <summary>
        /// Adds the entry's data options to SelectedXNParameters and forces their unit to
        /// NearestPeriodicTableGroup before raising the descriptor-added event.
        /// </summary>
        private async Task SelectNpInternal(System.Tuple<GfDataSourceOptions, DataUseOptions> selected)
        {
            if (selected == null)
            {
                return;
            }
            // An entry whose caption already matches an active descriptor's name is treated as a
            // duplicate and skipped.
            if (ActiveDescriptors.FirstOrDefault(o => o.Name == selected.Item1.Caption) != null)
            {
                return;
            }

            ViewModel.ChemicalList.StateEntryOption.SelectedXNParameters.Add(selected.Item1.DataOptions);
            selected.Item1.DataOptions.Unit = PredefinedByRepsUnits.NearestPeriodicTableGroup;
            this.ExecuteDescriptorAdded(new AfterAddGfDescriptorEventArgs(selected));
        }
        #endregion


        /// <summary>
        /// Builds one entry per active descriptor with fresh GfDataSourceOptions from its Source.
        /// The data options come from the project's calculator object whose caption equals the
        /// descriptor name, which may be null when none matches. The descriptor's current unit is
        /// kept.
        /// </summary>
        private async Task ExecuteClickGetPreselectedStatesCommand()
        {
            // ToDictionary throws if the same descriptor appears twice in ActiveDescriptors.
            var dict = ViewModel.ActiveDescriptors.ToDictionary(x => x, x => new GfDataSourceOptions(x.Source));

            foreach (var descriptor in dict)
            {
                var toolboxObject = OptionsService.ActiveProject.GetToolboxObjectInfo<CalculatorToolboxObjectInfo>().FirstOrDefault(n => descriptor.Key != null &&  n.Caption == descriptor.Key.Name);
                descriptor.Value.DataOptions = new GfDataOptions(toolboxObject);
                descriptor.Value.DataOptions.Unit = descriptor.Key.Source.DataOptions.Unit;
            }

            await this.ExecuteSwitchStateCommand(dict);
        }
        #endregion
        #region Remove
        /// <summary>
        /// Switches to the set of active descriptors left after removing every one whose name
        /// matches a given descriptor. Each remaining entry has a null value. For example, removing
        /// B from active A, B, C switches to {A: null, C: null}. A failure thrown by the switch is
        /// shown as a warning.
        /// </summary>
        public async Task ExecuteRemoveDescriptors(Descriptor[] descriptors)
        {
            // An empty array is a no-op, so no switch call is made at all.
            if (descriptors.Length == 0)
            {
                return;
            }

            try
            {
                var remaining = new Dictionary<Descriptor, GfDataSourceOptions>();

                // ToArray snapshots the filtered descriptors before the dictionary is filled.
                foreach (var element in ViewModel.ActiveDescriptors.Where(a => descriptors.All(n => n.Name != a.Name)).ToArray())
                {
                    remaining.Add(element, null);
                }

                await ExecuteSwitchStateCommand(remaining);
            }
            catch (Exception exception)
            {
                this.DialogService.WarningMessage(exception.Message);
            }
        }
        #endregion
        #region EndpointAllowed
        public event Action<object, GfiUnitTypeAllowedEventArgs> UnitTypeAllowed;
        public void OnUnitTypeAllowed(object sender, GfiUnitTypeAllowedEventArgs e)
        {
            // The allowed unit types are altered by SwitchEndpointList before subscribers see the
            // arguments.
            e.AllowedUnitTypes.SwitchEndpointList();
            UnitTypeAllowed?.Invoke(sender, e);
        }

        #endregion
        #region UpperParameterList
        /// <summary>
        /// Cycles to the next available parameter list and applies it to the given descriptors. The
        /// current list is located by Guid; if it is not found or is null, the index is -1, so the
        /// next index is 0. With 3 lists and the current one at index 2, the next index is 3, which
        /// wraps to 0. An empty AvailableParameterLists makes ElementAt(0) throw.
        /// </summary>
        public async Task ExecuteNextParameterListState(Descriptor[] descriptors)
        {
            if (descriptors == null || descriptors.Length == 0)
            {
                return;
            }

            var currentPl = ViewModel.ChemicalList.StateEntryOption.ChemicalParameter.ChemicalParameterList;
            var index = Array.FindIndex(ViewModel.ChemicalList.AvailableParameterLists.ToArray(), p => currentPl != null && p.ChemicalParameterOption.ChemicalParameterList != null && p.ChemicalParameterOption.ChemicalParameterList.Guid == currentPl.Guid);

            var nextIndex = index + 1;

            if (ViewModel.ChemicalList.AvailableParameterLists.Count <= nextIndex)
            {
                nextIndex = 0;
            }

            // This assignment must come before the loop, which reads the new list from
            // StateEntryOption.
            ViewModel.ChemicalList.StateEntryOption.ChemicalParameter = ViewModel.ChemicalList.AvailableParameterLists.ElementAt(nextIndex).ChemicalParameterOption;
            var list = new Dictionary<Descriptor, GfDataSourceOptions>();

            foreach (var descriptor in descriptors)
            {
                var options = descriptor.Source;
                // The list is written into each descriptor's Source options, which are then passed
                // as that descriptor's value.
                options.DataOptions.Option.ChemicalParameterList = ViewModel.ChemicalList.StateEntryOption.ChemicalParameter.ChemicalParameterList;
                list.Add(descriptor, options);
            }

            await ExecuteSwitchStateCommand(list);
        }
        /// <summary>
        /// Shows the parameter dialog, then reads the choice back from
        /// StateEntryOption.ChemicalParameter once the dialog returns.
        /// </summary>
        private async Task ExecuteClickSelectParameterCommand()
        {
            var parameterLists = this.QuerySourceService.GetItemsOfType<ChemicalParameterList>();
            var states = ViewModel.ChemicalList.StateEntryOption.XDescriptors;
            var statesToChange = ViewModel.ActiveDescriptors;

            var previousParameter = ViewModel.ChemicalList.StateEntryOption.ChemicalParameter;

            this.DialogService.SelectParameterDialog(previousParameter, statesToChange);

            var chosenParameter = ViewModel.ChemicalList.StateEntryOption.ChemicalParameter;

            // A choice with no parameter list switches to expert mode instead of changing
            // descriptors.
            if (chosenParameter.ChemicalParameterList == null)
            {
                this.ViewModel.InitExpertModeCommand.Execute();
                return;
            }

            // Nothing is switched when the list Guid is unchanged, or when both options carry the
            // same non-null ParameterNumber.
            if (chosenParameter.ChemicalParameterList.Guid == previousParameter.ChemicalParameterList.Guid || (previousParameter.ParameterNumber != null && previousParameter.ParameterNumber == chosenParameter.ParameterNumber))
            {
                return;
            }

            // The stored option is replaced by the matching AvailableParameterLists entry; First
            // throws if no entry has the chosen Guid.
            this.ViewModel.ChemicalList.StateEntryOption.ChemicalParameter = ViewModel.ChemicalList.AvailableParameterLists.First(p => p.ChemicalParameterOption.ChemicalParameterList.Guid == chosenParameter.ChemicalParameterList.Guid).ChemicalParameterOption;
            previousParameter.ChemicalParameterList.LazyLoad();

            var dict = statesToChange.ToDictionary(n => n, n => n.Source);

            foreach (var d in dict)
            {
                // Only options implementing IParameterUseOptions receive a list. The list assigned
                // is previousParameter's when it is not null, otherwise chosenParameter's.
                if (d.Value.DataOptions.Option is IParameterUseOptions)
                {
                    (d.Value.DataOptions.Option as IParameterUseOptions).ChemicalParameterList = (previousParameter.ChemicalParameterList ?? chosenParameter.ChemicalParameterList);
                }
            }

            await ExecuteSwitchStateCommand(dict);

            // StateSummary is raised only after the switch completes, so bindings read the new
            // state.
            OnPropertyChanged("StateSummary");
        }
        #endregion
        #region CodeBehind
        /// <summary>
        /// Copies the list-level unknowns, testing and training options onto the descriptor's
        /// Source. TrainingOptions takes the value of CustomTrainingOptions.
        /// </summary>
        private void DetachedCommandPreparation(Descriptor k)
        {
            k.Source.UnknownsOptions = ViewModel.ChemicalList.StateEntryOption.UnknownsOptions;
            k.Source.TestingOptions = ViewModel.ChemicalList.StateEntryOption.TestingOptions;
            k.Source.TrainingOptions = ViewModel.ChemicalList.StateEntryOption.CustomTrainingOptions;
            k.Source.TestingsOptions = ViewModel.ChemicalList.StateEntryOption.TestingsOptions;
        }
        private void ExecuteChangeIAOSelectionCommand()
        {
            var res = this.DialogService.IAODialog(ViewModel.FactorIAOBehavior, DialogTitles.DescriptorSelectionIAO);

            // A cancelled or undetermined dialog result leaves IAOOption untouched.
            if (res == false)
            {
                return;
            }

            var selected = ViewModel.ChemicalList.StateEntryOption.IAOOption;
            // The option is set to null and then back to its current value, so its setter runs
            // with a changed value even though the final value is the same.
            ViewModel.ChemicalList.StateEntryOption.IAOOption = null;
            ViewModel.ChemicalList.StateEntryOption.IAOOption = selected;
        }
        private void ExecuteChangeUTCSelectionCommand()
        {
            // The UTC dialog result is not checked, so the reassignment below runs whether or not
            // the dialog was confirmed.
            this.DialogService.UTCDialog(ViewModel.UncertaintyCodesBehavior, DialogTitles.DescriptorSelectionUTC);
            var selected = ViewModel.ChemicalList.StateEntryOption.UncertaintyCodesOption;
            ViewModel.ChemicalList.StateEntryOption.UncertaintyCodesOption = null;
            ViewModel.ChemicalList.StateEntryOption.UncertaintyCodesOption = selected;
        }
        /// <summary>
        /// Null or empty points do nothing. Under the trend approach at least 4 points are needed;
        /// for example, 3 points show the minimum-count message with 4 and stop. Otherwise the
        /// parameterless switch runs.
        /// </summary>
        private async Task ExecuteAcceptPlotPoints(List<Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.Models.CompoundPoint> acceptPoints)
        {
            if (acceptPoints == null || acceptPoints.Count == 0)
            {
                return;
            }

            if (this.ViewModel.ChemicalList.StateEntryOption.PredictionOptions.approach == ToolboxPredictionApproach.Trend)
            {
                if (acceptPoints.Count < 4)
                {
                    this.DialogService.ShowMessage(string.Format(Lang.GFToolMinimalTrainingCount, 4), Lang.GFToolTitleTrainingSelectionDialog);
                    return;
                }
            }

            await ExecuteSwitchStateCommand();
        }
        private async Task ExecuteSwitchSubCategorisationCommand()
        {
            var subCategorisations = await this.ViewModel.ChemicalList.GFPGetSubCategorisationsAsync();

            // A missing result or a missing second item ends the command without switching.
            if (subCategorisations == null || subCategorisations.Item2 == null)
            {
                return;
            }

            await ViewModel.SwitchActiveSubCategoryItem(subCategorisations.Item2);
        }

        private void ExecuteSwitchActiveSubCategoryItem(SubcategorizationOptionsItem item)
        {
            // Delegates straight to the active session, without going through the view model.
            this.ViewModel.ChemicalList.ActiveGapFillingSession.SwitchActiveSubCategoryItem(item);
        }
        #endregion
        #region QSAR
        /// <summary>
        /// Finds the project's QSAR object whose Guid matches the activation name format's
        /// QsarGuid. It then removes every active descriptor whose toolbox object id has that Guid;
        /// descriptors with no object id are kept.
        /// </summary>
        public void ExecuteExternalQsarNameFormatChanged(bool flag)
        {
            var toolbox = this.OptionsService.ActiveProject.GetToolboxObjectInfo<QsarToolboxObjectInfo>()
                               .FirstOrDefault(q => q.Guid == ViewModel.MultipleBehavior.ExternalDataQsarActivationNameFormat.QsarGuid);

            ViewModel.ActiveDescriptors.RemoveAll(d => d.Source.DataOptions.Option.ToolboxObjectId != null && 
                                          d.Source.DataOptions.Option.ToolboxObjectId.Guid.Equals(toolbox?.Guid));
        }

        #endregion

        #region AdvancedAttachedCommands
        public event Action<RockerTypeOption> RockerTypeChanged;

        private void OnRockerTypeChanged(RockerTypeOption newValue)
        {
            this.RockerTypeChanged?.Invoke(newValue);
        }

        public event EventHandler MostRecentReportCommandHandler;
        private void ExecuteMostRecentReportCommand(object sender, EventArgs e)
        {
            this.MostRecentReportCommandHandler?.Invoke(sender, e);
        }

        public event EventHandler ShowExporterCommandHandler;
        private void ExecuteShowExporterCommand(object sender, EventArgs e)
        {
            this.ShowExporterCommandHandler?.Invoke(sender, e);
        }

        public event Action<PredictionContextBinningType> PreselectnBinPopupHandler;
        private void ExecutePreselectnBinPopup(PredictionContextBinningType flag)
        {
            this.PreselectnBinPopupHandler?.Invoke(flag);
        }

        #endregion

        #region DataSource
        public event Action<DataSourceCountChangedEventArgs> DataSourceChanged;
        public void OnDataSourceChanged(object sender, RENDALOR.Toolbox.CS.Declarations.SimpleResult result)
        {
            // The count falls back to 0 when there is no negotiated data source.
            this.DataSourceChanged?.Invoke(new DataSourceCountChangedEventArgs(
                this.DataSourceService.NegotiatedDataSource?.Count() ?? 0, 
                Lang.GapFilling_Tip_DataSourceSelection));
        }

        public event Action<GapFillingNodeTitleInfoDeletedEventargs> DataSourceTitleDeleted;
        private void OnDataSourceTitleDeleted(GapFillingNodeTitleInfoDeletedEventargs args)
        {
            this.DataSourceTitleDeleted?.Invoke(args);
        }
        #endregion
    }
}
