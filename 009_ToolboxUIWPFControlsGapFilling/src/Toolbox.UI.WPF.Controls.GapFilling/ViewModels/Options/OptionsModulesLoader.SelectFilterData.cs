/*
 * Lets the user pick one descriptor, an optional numeric range and a unit in a dialog. It then
 * fetches calculator options and the points in that range from the active gap-filling session, and
 * passes them to the line view for multi-selection. A second routine handles Select: if the Y-data
 * aggregation is not All and the user agrees, it switches aggregation to All and continues with
 * the returned state list. In every case it then raises the select-filter-data event with the list
 * it holds.
 */
namespace Toolbox.UI.WPF.Controls.GapFilling.ViewModels.Options;

using Toolbox.UI.WPF.Controls.GapFilling.Models;
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using Toolbox.Client.Declarations;
using Toolbox.General.Data;

using Toolbox.UI.WP.GapFilling.Common;

using Prism.Events;
using Toolbox.UI.WPF.Controls.GapFilling.Properties;
using RENDALOR.Localization;
using System.Windows;
using Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.ViewModels;
using RENDALOR.UI.WPF.Tools.Controls;
using RENDALOR.UI.WPF.Tools.Commands;
using RENDALOR.UI.WPF.Tools.Dialogs;
using System.Windows.Controls;
using RENDALOR.UoM.Interfaces;

/// <summary>Class in which data for the options modules is bundled.</summary>
public partial class OptionsModulesLoader : INotifyPropertyChanged, IOptionNodeContainer
{
    /// <summary>Shows a selection of descriptors to select from</summary>
    private async void VisualizeMultipleDescriptors()
    {
        // Stays null unless the confirmed dialog's choice is a FormattedDescriptor.
        FormattedDescriptor? choice = null;

        // Descriptors are sorted by name before the cast; the first one is preselected, or none
        // when the list is empty.
        var descriptors = this.ViewModel
            .AllDescriptors
            .OrderBy(d => d.Name)
            .Select(d => (FormattedDescriptor)d)
            .ToList();

        // only 1 descriptors. We can ask for the range on that
        var dialog = new ChoiceDialog(descriptors, descriptors.FirstOrDefault(), "")
        {
            Width = 620d,
            ResizeMode = ResizeMode.CanResize,
        };

        // add two more textbox to ask for min and max
        var minLabel = new TextBlock { Text = "≥" };
        minLabel.Margin = new Thickness(0d, 0d, 2d, 0d);

        var maxLabel = new TextBlock { Text = "≤" };
        maxLabel.Margin = new Thickness(10d, 0d, 2d, 0d);

        var initialMinBox = new InputBox { InputType = InputTypes.Numeric, MinWidth = 80d };
        var initialMaxBox = new InputBox { InputType = InputTypes.Numeric, MinWidth = 80d };

        var tbUnit = new TextBlock { MinWidth = 80d, Margin = new Thickness(3d, 0d, 0d, 0d) };
        // The one-way binding to the dialog's view model makes the label follow both the current
        // choice and any unit picked through ChooseUnit.
        tbUnit.SetBinding(TextBlock.TextProperty, new System.Windows.Data.Binding { Path = new PropertyPath("Choice.Unit.Unit"), Source = dialog.ViewModel, Mode = System.Windows.Data.BindingMode.OneWay });

        var btnUnit = new Button { Width = 80d, Content = Lang.ResourceManager.Translate("Button.ChangeUnit") };
        btnUnit.Margin = new Thickness(0d, 0d, 10d, 0d);
        // The button is placed ahead of the dialog's own buttons by the insert at index 0 below.
        btnUnit.Command = new ActionCommand(() => dialog.ChooseUnit());

        var controls = new StackPanel { Children = { minLabel, initialMinBox, maxLabel, initialMaxBox, tbUnit }, Orientation = System.Windows.Controls.Orientation.Horizontal };

        dialog.Footer.Add(controls);
        dialog.Buttons.Insert(0, btnUnit);

        // Ownership is set before ShowDialog so the modal dialog opens over the active window.
        ActiveWindowMonitor.EnsureOwnership(dialog);
        if (dialog.ShowDialog() == true)
        {
            dialog.GroupMessage = Lang.ResourceManager.Translate("ChooseDescriptor");

            choice = dialog.Choice as FormattedDescriptor;

            if (choice != null)
            {
                // The extreme values mean no bound: empty or unparsable text keeps them. For
                // example, min "5" with a blank max gives the range 5 to double.MaxValue.
                double minValue = double.MinValue, maxValue = double.MaxValue;
                if (double.TryParse(initialMinBox.Text, out var typedMin))
                {
                    minValue = typedMin;
                }

                if (double.TryParse(initialMaxBox.Text, out var typedMax))
                {
                    maxValue = typedMax;
                }

                // Options come from the chosen descriptor's calculator and the chemical list's UI
                // state; they travel as the third tuple item beside the descriptor name and unit.
                var options = await this.OptionsService.GetOptions(this.ViewModel.ChemicalList.ToUiState(), choice.Descriptor.Calculator);

                // ask for the points between the range
                var points = await this.ViewModel.ChemicalList.ActiveGapFillingSession.GetPointsByDescriptorRange(this.ViewModel.ChemicalList, new Tuple<string, IUnitInfo, string>(choice.Descriptor.Name, choice.Unit, options), minValue, maxValue);

                // The sentinels are turned back into null for the line view, so min 5 with a blank
                // max gives minimum 5 and maximum null.
                double? minimum = null;
                if (minValue > double.MinValue)
                {
                    minimum = minValue;
                }

                double? maximum = null;
                if (maxValue < double.MaxValue)
                {
                    maximum = maxValue;
                }

                // The points are handed on only when the active model is a line view control.
                if (this.ViewModel.ActiveModel is LineViewControl lineViewControl)
                {
                    // Multiple descriptors visualization fails with new polygon charts
                    await Application.Current.Dispatcher.InvokeAsync(() => lineViewControl.InstantMultiSelectDescriptor(choice, points, minimum, maximum));
                }
            }
            else
            {
                // Reached when the dialog was confirmed but its choice is not a
                // FormattedDescriptor.
                this.DialogService.ShowMessage(Lang.ResourceManager.Translate("DialogSelectDescriptor"), Lang.ResourceManager.Translate("Message.Title"), null, TextAlignment.Center);
            }
        }
    }

    /// <summary>Handles the Select action</summary>
    private async void PerformSelect()
    {
        // Because of the short-circuit, the confirmation is only asked when aggregation is not
        // already All.
        IGapFillingStateList stateList = this.ViewModel.ChemicalList;

        // if the data usage is not ALL, ask for the data usage change
        if (stateList.StateEntryOption.YDataOptions.AggregationType.Value != DataAggregationType.All &&
            this.DialogService.Confirm(Lang.ResourceManager.Translate("ChangeDataUsageALL"), null, false, TextAlignment.Center, 550, 200))
        {
            var result = await this.ChangeAggregation(DataAggregationType.All);
            // If ChangeAggregation returns null or no state list, the original list is kept.
            if (result?.StateList != null)
            {
                stateList = result.StateList;
            }
        }

        // Raised whether or not the aggregation was changed or the user declined.
        this.ViewModel.RaiseSelectFilterData(stateList);
    }
}
