/*
 * A report section wizard item with no behaviour of its own; it passes its section and wizard
 * services unchanged to the base constructor.
 */
using RENDALOR.Toolbox.CS.Declarations.Wizard.Layout.Components.Sections;
using Toolbox.UI.WPF.Controls.Wizard.Wizards.Interfaces;

namespace Toolbox.Modules.Report.Wizard.Items
{
    public class DataForAnaloguesWizardItem : ReportSectionWizardItem
    {
        #region Constructors

        public DataForAnaloguesWizardItem(WizardLayoutBaseSection section, IClientWizardServices wizardServices) : base(section, wizardServices)
        {
        }

        #endregion
    }
}
