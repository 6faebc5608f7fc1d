/*
 * Builds the options form in code and binds each control to the view model, which it sets as the
 * data context. The aggregation list binds its selection, the check box binds the component
 * weighting, and the options text box binds the calculator's own options text. OK closes with a
 * true result, so the caller reads the edited values back from the same view model.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Toolbox.UI.WPF.Controls.GapFilling.ViewModels.Options;

namespace Toolbox.Modules.CalculatorOptions
{
    /// <summary>
    /// Edits the options of a descriptor (<see cref="EditCalculatorOptionsViewModel"/>) with OK and Cancel.
    /// </summary>
    public class EditCalculatorOptionsDialog : Window
    {
        public EditCalculatorOptionsDialog(EditCalculatorOptionsViewModel viewModel)
        {
            DataContext = viewModel;
            var aggregations = new ComboBox { ItemsSource = viewModel.Aggregations, Margin = new Thickness(5) };
            // The item template is a TextBlock, built through FrameworkElementFactory, whose Text
            // binds to the item itself through AggregationTypeConverter. Each aggregation is
            // therefore shown as the converter's text and not as its raw value.
            aggregations.ItemTemplate = new DataTemplate();
            var text = new FrameworkElementFactory(typeof(TextBlock));
            text.SetBinding(TextBlock.TextProperty, new Binding { Converter = new AggregationTypeConverter() });
            aggregations.ItemTemplate.VisualTree = text;
            aggregations.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedItemProperty, new Binding(nameof(viewModel.SelectedAggregation)));
            var weight = new CheckBox { Content = "Weight by component", Margin = new Thickness(5) };
            weight.SetBinding(System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty, new Binding(nameof(viewModel.UseComponentWeight)));
            // IsEnabled is read once here and not bound. HasCalculatorOptions depends only on
            // Calculator, which has no setter, so the value cannot change after construction.
            var options = new TextBox { Margin = new Thickness(5), IsEnabled = viewModel.HasCalculatorOptions, AcceptsReturn = true, MinHeight = 60 };
            options.SetBinding(TextBox.TextProperty, new Binding(nameof(viewModel.SpecificOptions)));
            var ok = new Button { Content = "OK", IsDefault = true, MinWidth = 75, Margin = new Thickness(5) };
            ok.Click += (s, e) => DialogResult = true;
            var cancel = new Button { Content = "Cancel", IsCancel = true, MinWidth = 75, Margin = new Thickness(5) };
            Content = new StackPanel
            {
                Children = { aggregations, weight, options, new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Children = { ok, cancel } } }
            };
            SizeToContent = SizeToContent.WidthAndHeight;
            // The title falls back to "Options" when the view model was made without a calculator.
            Title = viewModel.Calculator?.Caption ?? "Options";
        }
    }
}
