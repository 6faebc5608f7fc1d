/*
 * Hosts the custom-infos view. The parameterless constructor leaves DataContext unset, while the
 * other builds a CustomInfosItemViewModel from the section item and wizard services and binds the
 * control to it.
 */
using RENDALOR.Toolbox.CS.Declarations.Wizard.Layout.Components.SectionItems;
using System.Windows.Controls;
using Toolbox.UI.WPF.Controls.Wizard.Wizards.Interfaces;

namespace Toolbox.Modules.Report.Wizard.Controls.Elements
{
    /// <summary>
    /// Interaction logic for CustomInfosContainerControl.xaml
    /// </summary>
    public partial class CustomInfosContainerControl : UserControl
    {
        public CustomInfosContainerControl()
        {
            InitializeComponent();
        }

        public CustomInfosContainerControl(WizardLayoutCustomInfosSectionItem sectionItem, IClientWizardServices wizardServices)
        {
            InitializeComponent();

            this.DataContext = new CustomInfosItemViewModel(sectionItem, wizardServices);
        }
    }
}
