/*
 * Builds a confirm-or-cancel dialog in code that edits a Mixture in place: a two-column grid of
 * labelled inputs for its name, CAS, SMILES and type, then a grid of its constituents. The inputs
 * bind to the mixture through the window's DataContext, so edits reach the object as the user
 * types, and nothing in this class restores earlier values on cancel. AddField makes a bound text
 * box and passes it to AddRow, which adds a grid row and places the label and the input in it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using RENDALOR.UI.WPF.Controls.MixtureEditor.Models;
using RENDALOR.UI.WPF.Tools.Dialogs;

namespace RENDALOR.UI.WPF.Controls.MixtureEditor
{
    /// <summary>
    /// What the mixture editor is opened for.
    /// </summary>
    public enum MixtureEditorMode
    {
        /// <summary>Define a substance (composition) to search.</summary>
        InputMixture
    }

    /// <summary>
    /// Edits a <see cref="Mixture"/>: its name, CAS number, SMILES and type, and its constituents with their quantities.
    /// </summary>
    public class MixtureEditorDialog : OkCancelDialog
    {
        public MixtureEditorDialog(Mixture mixture, MixtureEditorMode mode)
        {
            Mixture = mixture;
            Mode = mode;
            Title = "Define substance";
            RequestConfirmOnExit = false;
            // The bindings below give only property names as paths, so they resolve against this
            // context.
            DataContext = mixture;

            var fields = new Grid();
            fields.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            fields.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            AddField(fields, "Name", nameof(Mixture.Name));
            AddField(fields, "CAS", nameof(Mixture.Cas));
            AddField(fields, "SMILES", nameof(Mixture.Smiles));
            var type = new ComboBox { ItemsSource = System.Enum.GetValues(typeof(DefineSubstanceType)) };
            type.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedItemProperty, nameof(Mixture.SubstanceType));
            AddRow(fields, "Type", type);

            // AutoGenerateColumns makes a column for each public property of MixtureComponent. The
            // blank row lets the user add components, each created through the parameterless
            // constructor. Only Constituents is edited here.
            var constituents = new DataGrid { ItemsSource = mixture.Constituents, AutoGenerateColumns = true, CanUserAddRows = true, MinHeight = 150, MinWidth = 600 };
            var panel = new StackPanel();
            panel.Children.Add(fields);
            panel.Children.Add(new Label { Content = "Constituents" });
            panel.Children.Add(constituents);
            Content = panel;
        }

        public Mixture Mixture { get; }

        public MixtureEditorMode Mode { get; }

        private static void AddField(Grid grid, string label, string path)
        {
            var box = new TextBox { MinWidth = 300 };
            // PropertyChanged writes each keystroke to the mixture; for the long Cas, text that
            // does not convert keeps the last value.
            box.SetBinding(TextBox.TextProperty, new Binding(path) { UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
            AddRow(grid, label, box);
        }

        private static void AddRow(Grid grid, string label, FrameworkElement input)
        {
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            var caption = new Label { Content = label };
            // The new row is at index Count - 1: the first field fills row 0, and the type combo,
            // added fourth, fills row 3.
            Grid.SetRow(caption, grid.RowDefinitions.Count - 1);
            Grid.SetRow(input, grid.RowDefinitions.Count - 1);
            Grid.SetColumn(input, 1);
            grid.Children.Add(caption);
            grid.Children.Add(input);
        }
    }
}
