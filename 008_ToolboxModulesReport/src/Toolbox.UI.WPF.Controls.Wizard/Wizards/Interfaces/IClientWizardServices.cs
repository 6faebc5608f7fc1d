using RENDALOR.Toolbox.CS.Declarations.Wizard.Layout;
using RENDALOR.Toolbox.CS.Wizard;
using Toolbox.Client.Declarations;

namespace Toolbox.UI.WPF.Controls.Wizard.Wizards.Interfaces
{
    /// <summary>
    /// What the items of a report wizard get from their wizard: the program's services, the list reported and the layout.
    /// </summary>
    public interface IClientWizardServices : IWizardServices
    {
        ClientWizardImports GetClientMefImports();

        /// <summary>
        /// The list the report is made for.
        /// </summary>
        IChemicalList GetChemicalList();

        WizardLayout GetWizardLayout();
    }
}
