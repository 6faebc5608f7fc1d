/*
 * Shows a section wizard item as a wizard view: the constructor takes the section's name, marks
 * justification sections as highlighted, and stacks the item's controls in a panel that scrolls
 * vertically. Reading item.Controls here is what first builds those controls.
 */
using System.Windows.Controls;
using RENDALOR.Toolbox.CS.Declarations.Reporting.Layout.Components;
using RENDALOR.Toolbox.CS.Wizard.Items;
using RENDALOR.UI.WPF.Wizard;
using RENDALOR.UI.WPF.Wizard.Interfaces;

namespace RENDALOR.Toolbox.CS.Wizard.ItemViews
{
    /// <summary>
    /// Shows the controls of a section wizard item, one under the other.
    /// </summary>
    public class SectionWizardItemView : UserControl, IWizardItemView
    {
        private readonly SectionWizardItem _item;

        public SectionWizardItemView(SectionWizardItem item)
        {
            _item = item;
            // This sets the get-only Name declared below, not FrameworkElement.Name.
            Name = item.Section.Name;
            IsHighlighted = ReportLayoutEnumerationsTools.IsJustificationSection(item.Section.Type);

            var panel = new StackPanel();
            foreach (var control in item.Controls)
            {
                panel.Children.Add(control);
            }

            // With Auto, the scroll bar appears only when the controls are taller than the view.
            Content = new ScrollViewer { VerticalScrollBarVisibility = ScrollBarVisibility.Auto, Content = panel };
        }

        public IWizardItem Item => _item;

        public new string Name { get; }

        public string Abbreviation => Name;

        public int Index { get; set; }

        public WizardItemState State { get; set; }

        public string HintText => _item.Section.HintText;

        public bool IsHighlighted { get; }
    }
}
