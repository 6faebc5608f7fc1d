/*
 * Command handlers for the gap-filling options panel. The largest one, Recalculate, works out
 * which descriptor the user means from the active view and finds its data source options and
 * calculator. It then shows an edit dialog and builds an edited copy of those options. If anything
 * changed, it either rebuilds the model or switches the calculator descriptors. The remaining
 * handlers pass work on to ViewModel, ChemicalList or window helpers, and some of them first check
 * the server mode, private data or endpoint descriptors.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using RENDALOR.Localization;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Options;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Views;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using Toolbox.Docking.Client.Services;
using Toolbox.Client.Declarations.GapFilling;
using Toolbox.Declarations;
using Toolbox.General;
using Toolbox.General.Data;
using Toolbox.General.Predictions;
using Toolbox.Modules.CalculatorOptions;
using Toolbox.UI.WPF.Controls.GapFilling.Models;
using Toolbox.UI.WPF.Controls.GapFilling.Properties;
using Toolbox.UI.WP.GapFilling.Common;
using System;
using Toolbox.UI.WP.GapFilling;

namespace Toolbox.UI.WPF.Controls.GapFilling.ViewModels.Options
{
    public partial class OptionsModulesLoader : INotifyPropertyChanged, IOptionNodeContainer
    {
        #region Command Initializations

        /// <summary>
        /// The descriptor is chosen by what the active view is: a DescriptorsView comes first, then
        /// a cartesian state view, and otherwise the first X descriptor of the chemical list.
        /// </summary>
        private async void Recalculate()
        {
            DescriptorsView multiCurveView = ViewModel.ActiveView as DescriptorsView;
            GfStateViewCartesian stateViewCartesian = ViewModel.ActiveView.ClientServerView as GfStateViewCartesian;

            RENDALOR.Toolbox.CS.Declarations.GapFilling.Options.GfDataSourceOptions selectedDataOptions;
            string selectedDescriptor;

            if (multiCurveView != null)
            {
                // The selected descriptor wins; with none selected and active descriptors [A, B],
                // A is used.
                Descriptor actDescriptor =
                    multiCurveView.SelectedActiveDescriptor
                    ?? multiCurveView.ActiveDescriptors.FirstOrDefault();

                if (actDescriptor == null)
                {
                    // The message is shown through the dispatcher so it runs on the UI thread, and
                    // the dialog is never opened.
                    Application.Current.Dispatcher.Invoke(() => DialogService.ShowMessage(Lang.DescriptorMessage_NotSelected,
                   Lang.ErrorMessage_Title));
                    return;
                }

                selectedDescriptor = actDescriptor.Name;
            }
            else if (stateViewCartesian != null)
            {
                // In a cartesian state view the X axis variable name serves as the descriptor
                // name.
                selectedDescriptor = (ViewModel.ActiveView.ClientServerView as GfStateViewCartesian).XAxis.Variable;
            }
            else
            {
                // This fallback expects at least one X descriptor, because First throws on an
                // empty sequence.
                selectedDescriptor = ViewModel.ChemicalList.StateEntryOption.XDescriptors.First().Item1.Caption;
            }

            // The options are matched by caption against the chosen name, and the result is null
            // when no caption matches.
            selectedDataOptions =
                ViewModel.ChemicalList.StateEntryOption.XDescriptors.Select(ds => ds.Item1).FirstOrDefault(ds => ds.Caption == selectedDescriptor);

            if (multiCurveView != null && selectedDataOptions == null)
            {
                Application.Current.Dispatcher.Invoke(() => DialogService.ShowMessage(Lang.DescriptorMessage_NotSelected));
                return;
            }

            // The calculator is found through the descriptor definition's Key. SingleOrDefault
            // throws if two calculators share that key.
            var descriptorDefinition =
                ViewModel.AllDescriptors.FirstOrDefault(dd =>
                    dd.Name == selectedDescriptor);
            var calc = ClientService.Client.Calculators.SingleOrDefault(c => c.Key == descriptorDefinition?.Key);
            // Missing data options are shown with defaults, and an unset weighting flag is shown
            // as false.
            var currentDataOptions = selectedDataOptions.DataOptions ?? new GfDataOptions();
            var weightedAggregation = currentDataOptions.WeightedAggregation ?? false;
            EditCalculatorOptionsViewModel editOptionsViewModel;

            // Calculator-specific option text and an options module are passed to the dialog only
            // when the calculator reports that it has options.
            if (calc != null && calc.HasOptions)
            {
                var specificOptionsText = selectedDataOptions.SpecificOptions != null ? selectedDataOptions.SpecificOptions.Options : "";
                var optionsModule = selectedDataOptions.SpecificOptionsModule;

                // When the data source names no module, the calculator object registered under the
                // same caption provides its client options module.
                if (string.IsNullOrEmpty(optionsModule))
                {
                    optionsModule = ClientService.GetObjectByName(selectedDataOptions.Caption, typeof(CalculatorToolboxObjectInfo))?.ClientOptionsModule;
                }

                editOptionsViewModel = new EditCalculatorOptionsViewModel(
                    currentDataOptions.Unit?.ValueType ?? default,
                    currentDataOptions.AggregationType,
                    weightedAggregation,
                    calc,
                    specificOptionsText,
                    optionsModule, 
                    Container);
            }
            else
            {
                editOptionsViewModel = new EditCalculatorOptionsViewModel(
                    currentDataOptions.Unit?.ValueType ?? default,
                    currentDataOptions.AggregationType,
                    weightedAggregation);
            }
            
            var dialog = new EditCalculatorOptionsDialog(editOptionsViewModel);

            // A cancelled dialog leaves the options untouched.
            if (!DialogService.ShowDialog(dialog, WindowStartupLocation.CenterOwner))
            {
                return;
            }

            var aggregationType = editOptionsViewModel.GetSelectedAggregation();
            bool? newWeightedAggregation = editOptionsViewModel.UseComponentWeight;
            // Unchecking weighting when it was never set keeps it null, so an untouched default
            // still compares equal at the check below. For example, original null with dialog
            // false gives null, while original true with dialog false gives false.
            newWeightedAggregation = newWeightedAggregation == false && selectedDataOptions.DataOptions?.WeightedAggregation is null ? null : newWeightedAggregation;

            var specificOptions = editOptionsViewModel.SpecificOptions;

            // The edits go onto a copy so that the original can still be compared with the result
            // afterwards.
            var newDataOptions = new GfDataSourceOptions(selectedDataOptions);

            // DataOptions must exist before weighting and aggregation are assigned to it.
            if (selectedDataOptions.DataOptions == null)
            {
                newDataOptions.DataOptions = new GfDataOptions();
            }

            newDataOptions.DataOptions.WeightedAggregation = newWeightedAggregation;
            newDataOptions.DataOptions.AggregationType = aggregationType;
            if (!string.IsNullOrEmpty(specificOptions))
            {
                // Cloning keeps the existing specific options object's type and other settings,
                // and only its Options text is replaced.
                newDataOptions.SpecificOptions = selectedDataOptions.SpecificOptions != null
                    ? (SpecificOptions)selectedDataOptions.SpecificOptions.Clone()
                    : new SpecificOptions();
                newDataOptions.SpecificOptions.Options = specificOptions;
            }
            else
            {
                // With empty option text, endpoint-specific options are carried over unchanged and
                // any other kind is dropped.
                if (selectedDataOptions.SpecificOptions is EndpointSpecificOptions)
                {
                    newDataOptions.SpecificOptions = selectedDataOptions.SpecificOptions;
                }
                else
                {
                    newDataOptions.SpecificOptions = null;
                }
            }

            // An unchanged result ends the command without recalculating or rebuilding.
            if (selectedDataOptions.Equals(newDataOptions))
            {
                return;
            }

            // The descriptors of the multi-curve view are edited when that view is active, and the
            // view model's otherwise.
            var descriptors = multiCurveView != null ? multiCurveView.ActiveDescriptors : ViewModel.ActiveDescriptors;

            // An empty list is seeded with a descriptor named after the data source caption, so
            // the replacement below has an entry to pair.
            if (!descriptors.Any())
            {
                descriptors.Add(new Descriptor
                    {
                        Name = newDataOptions.Caption
                    }
                );
            }

            // The resulting pairs of descriptors and data source options feed both branches below.
            ObservableCollection<KeyValuePair<Descriptor, RENDALOR.Toolbox.CS.Declarations.GapFilling.Options.GfDataSourceOptions>>
                activeDescriptors = ReplaceDescriptorOption(descriptors, newDataOptions);

            // Under the Bins approach the change takes effect only through a model build, and the
            // build runs only if the user confirms.
            if (ViewModel.ChemicalList.StateEntryOption.PredictionOptions.approach == ToolboxPredictionApproach.Bins)
            {
                var buildNeeded = DialogService.Confirm(Lang.ResourceManager.Translate("BuildModelRequest"),
                    Lang.ResourceManager.Translate("BuildModelRequestTitle"), false, TextAlignment.Center, 550, 200);

                if (buildNeeded)
                {
                    await ViewModel.ChemicalList.ActiveGapFillingSession
                    .BuildModel(ViewModel.ChemicalList, activeDescriptors.Select(k => k.Value));
                }
            }
            else
            {
                // The other approaches switch descriptors directly. ToDictionary throws if the
                // same Descriptor appears twice.
                await ViewModel.StartSwitchCalculatorDescriptors(activeDescriptors.ToDictionary(k => k.Key, k => k.Value));
            }
        }

        private async void RecreateBins()
        {
            // Bins are recreated for the current chemical list.
            await CreateBins(ViewModel.ChemicalList);
        }

        private async void OpenSettingsWindow()
        {
            // The settings window is opened on the UI thread through the dispatcher.
            await Application.Current.Dispatcher.InvokeAsync(ShowSettingsWindow);
        }

        private async Task BuildModelAsync()
        {
            // A null descriptor set is passed here, unlike the build in Recalculate, which passes
            // the edited options.
            await ViewModel.ChemicalList.ActiveGapFillingSession.BuildModel(ViewModel.ChemicalList, null);
        }

        /// <summary>
        /// Three checks run in order before the new-model window opens: multi-user mode, private
        /// data, then endpoint descriptors. The first one that fails shows a warning and stops the
        /// command.
        /// </summary>
        private async void LoadSavedModel()
        {
            if (ClientService.Client.ServerMode == ServerMode.MultiUser)
            {
                DialogService.ShowMessage(Lang.ResourceManager.Translate("SaveModel.MultiUser.Warning"),
                    Lang.ResourceManager.Translate("WarningMessage.Title"), null, TextAlignment.Center);
                return;
            }

            if (ViewModel.ChemicalList.StateInformation.HasPrivateData)
            {
                DialogService.ShowMessage(Lang.ResourceManager.Translate("SaveModel.DisabledDueToPrivateData"),
                    Lang.ResourceManager.Translate("WarningMessage.Title"), null, TextAlignment.Center);
                return;
            }

            // An X descriptor whose data use is EndpointView blocks the window.
            if(ViewModel.ChemicalList.StateEntryOption.XDescriptors.Any(ds => ds.Item2 == DataUseOptions.EndpointView))
            {
                DialogService.ShowMessage(Lang.ResourceManager.Translate("ModelContainsEndpointDescriptors"),
                    Lang.ResourceManager.Translate("WarningMessage.Title"), null, TextAlignment.Center);
                return;
            }
            
            await Application.Current.Dispatcher.InvokeAsync(() => ShowNewModelWindow());
        }

        private async Task UpdateChemicalListAsync()
        {
            await UpdateChemicalList(ViewModel.ChemicalList);
        }

        /// <summary>
        /// Saving a domain as a category is refused in multi-user mode, and the categories window
        /// is opened on the UI thread otherwise.
        /// </summary>
        private async void SaveDomainAsCategoryRequestAsync()
        {
            if (ClientService.Client.ServerMode == ServerMode.MultiUser)
            {
                DialogService.ShowMessage(Lang.ResourceManager.Translate("SaveDomainAsCategory.MultiUser.Warning"),
                    Lang.ResourceManager.Translate("WarningMessage.Title"), null, TextAlignment.Center);
                return;
            }
            
           await Application.Current.Dispatcher.InvokeAsync(() => ShowDomainCategoriesWindow());
        }
        #endregion
    }
}
