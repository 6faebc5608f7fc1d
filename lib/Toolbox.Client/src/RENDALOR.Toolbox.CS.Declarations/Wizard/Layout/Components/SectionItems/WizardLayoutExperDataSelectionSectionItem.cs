using System.Collections.Generic;
using RENDALOR.Toolbox.CS.Declarations.Wizard.Layout.Components.SectionItemElements;

namespace RENDALOR.Toolbox.CS.Declarations.Wizard.Layout.Components.SectionItems
{
    /// <summary>
    /// The endpoints whose experimental data the user selects for the report, with the information items they feed.
    /// </summary>
    public class WizardLayoutExperDataSelectionSectionItem : WizardLayoutSectionItem
    {
        public List<ExperDataDesignation> Designations { get; set; } = new List<ExperDataDesignation>();

        public WizardLayoutCustomInfosSectionItem CustomInfo { get; set; }
    }
}
