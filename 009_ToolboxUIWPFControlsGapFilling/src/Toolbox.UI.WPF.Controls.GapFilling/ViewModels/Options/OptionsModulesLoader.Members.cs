using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using RENDALOR.Localization;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Options;
using RENDALOR.Toolbox.CS.Declarations.Qsars.Layout;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using RENDALOR.Toolbox.CS.ToolboxQsarEditor;
using RENDALOR.UoM.Interfaces;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.GapFilling;
using Toolbox.General;
using Toolbox.General.ChemicalList;
using Toolbox.General.Data;
using Toolbox.General.Predictions;
using Toolbox.UI.WP.GapFilling.Common;
using Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.Models;
using Toolbox.UI.WPF.Controls.GapFilling.Models;
using Toolbox.UI.WPF.Controls.GapFilling.Models.GapFillingModels;
using Toolbox.UI.WPF.Controls.GapFilling.Properties;

namespace Toolbox.UI.WPF.Controls.GapFilling.ViewModels.Options
{
    /// <summary>
    /// What the files of the partial class read and none defines: the session's descriptors and units, and the methods
    /// that one file calls in another under another name.
    /// </summary>
    public partial class OptionsModulesLoader
    {
        /// <summary>
        /// Gets the descriptors the state is made from.
        /// </summary>
        private ObservableCollection<Descriptor> ActiveDescriptors => ViewModel.ActiveDescriptors;

        /// <summary>
        /// Gets the name of the descriptor the options work on (the one chosen on the X axis).
        /// </summary>
        private string XDescriptorName => ViewModel?.SelectedDescriptorX?.Name ?? ViewModel?.ChemicalList?.StateEntryOption.XDescriptors.FirstOrDefault()?.Item1.Caption;

        /// <summary>
        /// Gets or sets the unit the descriptor is switched to.
        /// </summary>
        private IUnitInfo UnitToSwitch { get; set; }

        /// <summary>
        /// A chemical identifier was chosen in the tree of the chemicals.
        /// </summary>
        public event EventHandler<ChemicalNodeEventArg> ChemIdentifierSelectedChanged = delegate { };

        /// <summary>
        /// The options of the views of one approach, with the choices kept from the nodes of the view model before.
        /// </summary>
        public IEnumerable<OptionNode> MergeTransitionedNodes(ToolboxPredictionApproach approach, IEnumerable<OptionNode> previous) =>
            GetOptionConfigByPredictionApproach(approach, previous);

        /// <summary>
        /// The session's task is returned as is, so awaiting this awaits the session's call. The
        /// list's active session must be set.
        /// </summary>
        private Task ComputeMissingValues(IGapFillingStateList list) => list.ActiveGapFillingSession.CreateCopyFrom(list);

        private Task UpdateChemicalList(IGapFillingStateList list) => list.ActiveGapFillingSession.ModifyPointSelection(list);

        private async Task UpdateModelForChoice(object choice)
        {
            // Any choice that is not a prediction approach is ignored, and the task completes at
            // once.
            if (choice is ToolboxPredictionApproach approach)
            {
                await ViewModel.ChangePredictionOption(approach, ViewModel.ChemicalList);
            }
        }

        /// <summary>
        /// Whether the descriptor's (X) or the endpoint's (Y) values of the analogues have a range to put into bins.
        /// </summary>
        private bool XDataAvailable() =>
            ViewModel.ChemicalList.StateInformation.AnalogueChemicalsVariability.RawXData.Values.Any(v => v.Item1.HasValue && v.Item2.HasValue && v.Item2 > v.Item1);

        private bool YDataAvailable()
        {
            var rawYData = ViewModel.ChemicalList.StateInformation.AnalogueChemicalsVariability.RawYData;
            // The endpoint has a single pair of bounds, and both bounds must be set with the upper
            // strictly above the lower. For example, (1.5, 3.0) gives true, while (2, 2) or a
            // missing bound gives false.
            return rawYData != null && rawYData.Item1.HasValue && rawYData.Item2.HasValue && rawYData.Item2 > rawYData.Item1;
        }

        /// <summary>
        /// The views of a kind are turned on or off by an option; turning them off is told to the user.
        /// </summary>
        private void ToggleViewActivated<T>(bool activated, string message) where T : GapFillingView
        {
            var changed = false;
            // Only views whose state differs are switched. This lets the message below tell
            // whether anything was turned off.
            foreach (var view in ViewModel.Views.OfType<T>().Where(v => v.IsActivated != activated))
            {
                view.IsActivated = activated;
                changed = true;
            }

            // The message is shown only when at least one view went off. Repeated calls that turn
            // views off again stay silent.
            if (changed && !activated && !string.IsNullOrEmpty(message))
            {
                DialogService.ShowMessage(message, Lang.ResourceManager.Translate("Message.Title"), null, TextAlignment.Center);
            }
        }

        /// <summary>
        /// The drawn views follow the units of the descriptors chosen.
        /// </summary>
        private void ApplyUnitConversions()
        {
            // Units are copied only when both the axis and the descriptor's units exist. The plot
            // is still redrawn either way.
            if (ViewModel.ActiveModel?.XViewAxis != null && ViewModel.SelectedDescriptorX?.Units != null)
            {
                ViewModel.ActiveModel.XViewAxis.Units = ViewModel.SelectedDescriptorX.Units;
            }

            // false redraws without re-reading the series data, since only the axis units changed.
            ViewModel.ActiveModel?.PlotModel.InvalidatePlot(false);
        }

        /// <summary>
        /// The descriptors with the changed options put in place of the descriptor's old ones.
        /// </summary>
        private ObservableCollection<KeyValuePair<Descriptor, GfDataSourceOptions>> ReplaceDescriptorOption(IEnumerable<Descriptor> descriptors, GfDataSourceOptions changed)
        {
            var current = ViewModel.ChemicalList.StateEntryOption.XDescriptors.Select(x => x.Item1).ToList();
            // The changed options match by name ignoring case. Every other descriptor takes its
            // current options by exact name, or null when none has that name.
            return new ObservableCollection<KeyValuePair<Descriptor, GfDataSourceOptions>>(descriptors.Select(d => new KeyValuePair<Descriptor, GfDataSourceOptions>(d,
                string.Equals(d.Name, changed.Caption, StringComparison.InvariantCultureIgnoreCase) ? changed : current.FirstOrDefault(x => x.Name == d.Name))));
        }

        /// <summary>
        /// Tells the user which profilers put the target and the analogue in different categories.
        /// </summary>
        private void ManageComparisonOfDifferencesPopUp(List<ProfilerToolboxObjectInfo> differingProfilers)
        {
            DialogService.ShowMessage(string.Join(Environment.NewLine, differingProfilers.Select(p => p.Caption)),
                Lang.ResourceManager.Translate("DifferencesToTargetLabel"), null, TextAlignment.Left);
        }

        /// <summary>
        /// Saves the chemicals of the model (its domain) as a category of the document.
        /// </summary>
        private async void ShowDomainCategoriesWindow()
        {
            var list = ViewModel.ChemicalList;
            // A cancelled prompt or a blank caption saves nothing.
            if (!DialogService.RequestInput(Lang.ResourceManager.Translate("SaveDomainAsCategory"), Lang.ResourceManager.Translate("SaveDomainAsCategory.Description"),
                    Lang.ResourceManager.Translate("DomainTrainingSet.Caption"), out string caption) || string.IsNullOrWhiteSpace(caption))
            {
                return;
            }

            // Model chemicals whose ids are not found in the list are left out of the category.
            var chemicals = list.StateInformation.ModelChemicalGuids.Select(list.GetChemicalById).Where(c => c != null).ToList();
            var category = await ClientService.Client.CreateSubListAsync(caption, ChemListType.UserSelection, string.Empty, list.Document, list, chemicals);
            // A null result means no category was made, and the user is told.
            if (category == null)
            {
                DialogService.ShowMessage(Lang.ResourceManager.Translate("OptionsModules.ModelNotSaved"), Lang.ResourceManager.Translate("Message.Information"), null, TextAlignment.Center);
            }
        }

        /// <summary>
        /// Asks for the caption of the model and saves it as a QSAR.
        /// </summary>
        private void ShowNewModelWindow()
        {
            var list = ViewModel.ChemicalList;
            // The caption drops the first two levels of the endpoint path and adds the X
            // descriptor. For example, path A, B, C, D with descriptor logKow gives "C D
            // (logKow)".
            var layout = new ToolboxQsarEditorLayout { QmrfData = { Caption = $"{string.Join(" ", list.StateEntryOption.EndpointPath.Skip(2))} ({XDescriptorName})" } };
            // Owner is null when no application is running, and the window then has no owner.
            var window = new ToolboxQsarEditorWizardWindow(layout) { Owner = Application.Current?.MainWindow };
            // The list is captured when the window opens, so a later save uses that list even if
            // the view model has since moved to another.
            window.SaveRequested += async (sender, e) => await ToolboxQsarEditor_SaveQsar(list, window, window.Wizard.Result, window.Wizard);
            window.Show();
        }

        /// <summary>
        /// The level of significance typed is not a number between 0 and 1.
        /// </summary>
        private void LevelOfSignificanceBox_InputErrorCaught(object sender, EventArgs e)
        {
            DialogService.ShowMessage(Lang.ResourceManager.Translate("LevelOfSignificance.Dialog.TextBlock"), Lang.ResourceManager.Translate("WarningMessage.Title"),
                null, TextAlignment.Center);
        }

        /// <summary>
        /// A descriptor was added to the active descriptors.
        /// </summary>
        private void ExecuteDescriptorAdded(AfterAddGfDescriptorEventArgs e)
        {
            var source = e.Descriptor.Item1;
            // Descriptors are added once per caption, compared by exact name, so a repeated add
            // changes nothing.
            if (ActiveDescriptors.All(d => d.Name != source.Caption))
            {
                ActiveDescriptors.Add(new Descriptor(source.Caption, null, source));
            }
        }

        /// <summary>
        /// The descriptor is taken off the active descriptors.
        /// </summary>
        private void ExecuteCleanSelectedDescriptor(Descriptor descriptor)
        {
            // A descriptor that is not in the collection is left alone, since Remove then returns
            // false.
            ActiveDescriptors.Remove(descriptor);
        }

        /// <summary>
        /// Lets a descriptor be shown as its value label.
        /// </summary>
        private partial class FormattedDescriptor
        {
            public static explicit operator FormattedDescriptor(Descriptor descriptor) => new FormattedDescriptor(descriptor);
        }
    }
}
