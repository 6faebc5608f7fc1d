using System;
using System.Windows.Controls;
using RENDALOR.Toolbox.CS.Declarations.Wizard.Layout.Components.SectionItems;
using Toolbox.UI.WPF.Controls.Wizard.Wizards.Interfaces;

namespace Toolbox.Modules.Report.Wizard.Controls
{
    /// <summary>
    /// Interaction logic for ReportUserTextItemWizardControl.xaml
    /// </summary>
    public partial class ReportUserTextItemWizardControl : UserControl
    {
        public ReportUserTextItemWizardControl(
            WizardLayoutUserTextSectionItem sectionItem,
            IClientWizardServices wizardServices)
        {
            InitializeComponent();

            // Bindings under LayoutRoot read the section item directly. Below, FontSize 12 and
            // DataSize 3 give MinHeight (12 + 12) × 3 = 72.
            LayoutRoot.DataContext = sectionItem;

            // UserInputBox is multiline and looks prettier if its initial height
            // changes with the number of lines it should display
            UserInputBox.MinHeight = (UserInputBox.FontSize + 12.0) * sectionItem.DataSize;

            //Activate spell checking
            try
            {
                // Any exception here is swallowed, so the control still builds, just without spell
                // checking.
                UserInputBox.SpellCheck.IsEnabled = true;
            }
            catch (Exception) { }
        }
    }
}
