/*
 * Wraps a custom-infos section item in a user control. The constructor first loads the XAML
 * layout. It then hands the section item and the wizard services to a new
 * CustomInfosItemViewModel, which becomes the DataContext that the layout's bindings resolve
 * against.
 */
using System.Windows.Controls;
using RENDALOR.Toolbox.CS.Declarations.Wizard.Layout.Components.SectionItems;
using Toolbox.Modules.Report.Wizard.Controls.Elements;
using Toolbox.UI.WPF.Controls.Wizard.Wizards.Interfaces;


namespace Toolbox.Modules.Report.Wizard.Controls
{
    /// <summary>
    /// Interaction logic for CustomInfosWizardItemControl.xaml
    /// </summary>
    public partial class CustomInfosWizardItemControl : UserControl
    {
        public CustomInfosWizardItemControl(WizardLayoutCustomInfosSectionItem sectionItem, IClientWizardServices wizardServices)
        {
            InitializeComponent();
            this.DataContext = new CustomInfosItemViewModel(sectionItem, wizardServices);

        }
    }
}
