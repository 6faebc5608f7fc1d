using System.Linq;
using RENDALOR.Toolbox.CS.Declarations.Wizard.Layout.Components.SectionItems;
using RENDALOR.Toolbox.CS.Declarations.Wizard.Layout.Components.Sections;
using RENDALOR.Toolbox.CS.Wizard.Items;
using Toolbox.General.Objects.Qsars;
using Toolbox.UI.WPF.Controls.Wizard.Wizards.Interfaces;

namespace Toolbox.Shared.Wizard
{
    /// <summary>
    /// The wizard item of a report layout section, with the services of the report wizard.
    /// </summary>
    public class ClientSectionWizardItem : SectionWizardItem
    {
        public ClientSectionWizardItem(WizardLayoutBaseSection section, IClientWizardServices wizardServices)
            : base(section, wizardServices)
        {
            ClientWizardSercices = wizardServices;
        }

        public IClientWizardServices ClientWizardSercices { get; }

        /// <summary>
        /// Writes the texts of the section's user text items into the members of the user data they belong to.
        /// </summary>
        public void FillUserDataFromItems(UserData userData)
        {
            foreach (var item in Section.SectionItems.OfType<WizardLayoutUserTextSectionItem>())
            {
                item.WriteTo(userData);
            }
        }
    }
}
