using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using RENDALOR.Toolbox.CS.Declarations.Wizard.Layout.Components;
using RENDALOR.Toolbox.CS.Declarations.Wizard.Layout.Components.SectionItems;
using RENDALOR.Toolbox.CS.Declarations.Wizard.Layout.Components.Sections;
using RENDALOR.UI.WPF.Wizard.Interfaces;

namespace RENDALOR.Toolbox.CS.Wizard.Items
{
    /// <summary>
    /// The wizard item of a section of a wizard layout: one control for each item of the section.
    /// </summary>
    public class SectionWizardItem : IWizardItem
    {
        private List<Control> _controls;

        public SectionWizardItem(WizardLayoutBaseSection section, IWizardServices services)
        {
            Section = section;
            Services = services;
        }

        public WizardLayoutBaseSection Section { get; }

        protected IWizardServices Services { get; }

        public string GroupName => Section.GroupName;

        /// <summary>
        /// Gets the controls of the section's items, made when the item's view first asks for them.
        /// </summary>
        public List<Control> Controls => _controls ??= Section.SectionItems.Select(InitializeControl).ToList();

        /// <summary>
        /// The control of a section item: its caption, and a box for the number of a count item.
        /// </summary>
        protected virtual Control InitializeControl(WizardLayoutSectionItem sectionItem)
        {
            var panel = new StackPanel { Margin = new Thickness(4) };
            panel.Children.Add(new TextBlock { Text = sectionItem.Caption, TextWrapping = TextWrapping.Wrap, ToolTip = sectionItem.HintText });
            if (sectionItem is WizardLayoutCountSectionItem)
            {
                var box = new TextBox { Width = 80, HorizontalAlignment = HorizontalAlignment.Left, DataContext = sectionItem };
                box.SetBinding(TextBox.TextProperty, new Binding(nameof(WizardLayoutCountSectionItem.OptionValue)) { Mode = BindingMode.TwoWay });
                panel.Children.Add(box);
            }

            return new ContentControl { Content = panel };
        }

        /// <summary>
        /// The controls write into the section items as the user works; nothing is left to do here.
        /// </summary>
        public virtual string FillWizardResult(object wizardResult)
        {
            return null;
        }
    }
}
