using System.Collections.Generic;

namespace RENDALOR.Toolbox.CS.Declarations.Wizard.Layout.Components.SectionItems
{
    /// <summary>
    /// The profilers (and metabolism simulators) the user selects as relevant, by caption, with the information items they feed.
    /// </summary>
    public class WizardLayoutProfilersRelevancySectionItem : WizardLayoutSectionItem
    {
        public List<string> SelectedProfilers { get; set; } = new List<string>();

        public List<string> SelectedMetabolisms { get; set; } = new List<string>();

        public WizardLayoutCustomInfosSectionItem CustomInfo { get; set; }
    }
}
