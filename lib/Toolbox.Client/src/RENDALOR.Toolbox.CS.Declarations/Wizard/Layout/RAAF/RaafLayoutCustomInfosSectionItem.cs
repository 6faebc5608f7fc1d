using RENDALOR.Toolbox.CS.Declarations.Wizard.Layout.Components.SectionItems;

namespace RENDALOR.Toolbox.CS.Declarations.Wizard.Layout.RAAF
{
    /// <summary>
    /// The information items of a section of a read-across justification (RAAF) document.
    /// </summary>
    public class RaafLayoutCustomInfosSectionItem : WizardLayoutCustomInfosSectionItem
    {
    }
}
