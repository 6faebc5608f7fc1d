/*
 * Wizard contract adding AddReportItems to the wizard and client wizard service interfaces.
 */
using RENDALOR.UI.WPF.Wizard.Interfaces;
using Toolbox.UI.WPF.Controls.Wizard.Wizards.Interfaces;

namespace Toolbox.Modules.Report.Wizard.Wizards.Interfaces
{
    public interface IReportWizard : IWizard, IClientWizardServices, RENDALOR.Toolbox.CS.Wizard.IWizardServices
    {
        void AddReportItems();
    }
}
