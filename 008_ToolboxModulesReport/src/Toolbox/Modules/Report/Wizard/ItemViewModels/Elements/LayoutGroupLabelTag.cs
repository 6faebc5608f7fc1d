/*
 * Pushes a group checkbox's state down to its dependent checkboxes. OnCheckedChanged is attached
 * to the group checkbox. It copies a true or false IsChecked to every dependent box that differs,
 * and ignores an indeterminate (null) group state.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Toolbox.Modules.Report.Wizard.ItemViewModels.Elements
{
    public class LayoutGroupLabelTag
    {
        public LayoutGroupLabelTag(string name)
        {
            DependentCheckBoxes = new List<CheckBox>();
            Name = name;
        }

        public string Name { get; }
        public List<CheckBox> DependentCheckBoxes { get; }

        public void OnCheckedChanged(object sender, RoutedEventArgs e)
        {
            var checkBox = (CheckBox)sender;
            SetDependentCheckBoxChecked(checkBox.IsChecked);
        }

        void SetDependentCheckBoxChecked(bool? checkBoxesGroupCheckedValue)
        {
            if (checkBoxesGroupCheckedValue == null)
                return;

            foreach (var dependentCheckBox in DependentCheckBoxes)
            {
                // A null dependent reads as false here. A false group value therefore leaves it
                // indeterminate, while a true one checks it.
                if (dependentCheckBox.IsChecked.GetValueOrDefault() != checkBoxesGroupCheckedValue.Value)
                {
                    dependentCheckBox.IsChecked = checkBoxesGroupCheckedValue;
                }
            }
        }
    }
}
