using System.Collections.Generic;
using RENDALOR.Toolbox.CS.Declarations.Wizard.Layout.Components.SectionItemElements;

namespace RENDALOR.Toolbox.CS.Declarations.Wizard.Layout.Components.SectionItems
{
    /// <summary>
    /// A list of texts the user checks (e.g. the calculators whose values are reported), with the information items they feed.
    /// </summary>
    public class WizardLayoutCheckListSectionItem : WizardLayoutSectionItem
    {
        public List<CheckString> CheckList { get; set; } = new List<CheckString>();

        public WizardLayoutCustomInfosSectionItem CustomInfo { get; set; }
    }
}
