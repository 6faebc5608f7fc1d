/*
 * Lists one text label and combo box per descriptor name under a summary line, and records each
 * user change of a box as a pair of descriptor index and selected index. Every box offers the same
 * list: the distinct unit values from the selected items of all controllers. OK sets DialogResult
 * to true, and UnitIndexChanges then exposes the recorded pairs.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Toolbox.Client.Declarations.GapFilling;

namespace RENDALOR.Controls.UoM.Selection
{
    /// <summary>
    /// Lets the user choose the unit of each quantity of the descriptors (one combo box per quantity of the controllers);
    /// <see cref="UnitIndexChanges"/> lists the descriptors whose unit changed.
    /// </summary>
    public class UnitSelectionDialog : Window
    {
        /// <summary>
        /// Holds at most one entry per descriptor index, which is that descriptor's latest
        /// selection.
        /// </summary>
        private readonly List<(int item, int newValue)> _changes = new List<(int item, int newValue)>();

        public UnitSelectionDialog(UoMSelectionItemsController[] controllers, string identifierLabel, string[] descriptorNames, DescriptorMetaData descriptor,
            CompoundIdentity[] identities, List<double> values)
        {
            var panel = new StackPanel { Margin = new Thickness(5) };
            // For example, a descriptor named X, 3 identities labelled "chemicals" and 5 values
            // read "X (3 chemicals, 5 values)".
            panel.Children.Add(new TextBlock { Text = $"{descriptor?.Name} ({identities.Length} {identifierLabel}, {values.Count} values)" });
            for (var i = 0; i < descriptorNames.Length; i++)
            {
                // A copy per iteration, because a for loop variable is shared across iterations
                // and each lambda would otherwise see its final value.
                var index = i;
                var kinds = controllers.SelectMany(c => c.SelectedItem.SelectedUnitKinds.Values).Distinct().ToList();
                var box = new ComboBox { ItemsSource = kinds, SelectedIndex = kinds.Count > 0 ? 0 : -1, Margin = new Thickness(0, 2, 0, 2) };
                // The handler is attached after the initializer sets SelectedIndex to 0, so the
                // default selection is not recorded as a change.
                box.SelectionChanged += (s, e) =>
                {
                    // Drops the earlier entry for this descriptor, so changing it twice leaves
                    // only the last index.
                    _changes.RemoveAll(c => c.item == index);
                    _changes.Add((index, box.SelectedIndex));
                };
                panel.Children.Add(new TextBlock { Text = descriptorNames[i] });
                panel.Children.Add(box);
            }

            var ok = new Button { Content = "OK", IsDefault = true, MinWidth = 75, Margin = new Thickness(5), HorizontalAlignment = HorizontalAlignment.Right };
            ok.Click += (s, e) => DialogResult = true;
            panel.Children.Add(ok);
            Content = panel;
            SizeToContent = SizeToContent.WidthAndHeight;
        }

        /// <summary>
        /// A descriptor the user never touched is absent here.
        /// </summary>
        public IEnumerable<(int item, int newValue)> UnitIndexChanges => _changes;
    }
}
