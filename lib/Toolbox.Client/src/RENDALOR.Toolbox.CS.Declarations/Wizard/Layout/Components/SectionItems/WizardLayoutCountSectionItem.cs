namespace RENDALOR.Toolbox.CS.Declarations.Wizard.Layout.Components.SectionItems
{
    /// <summary>
    /// A number the user sets (e.g. how many category members are reported).
    /// </summary>
    public class WizardLayoutCountSectionItem : WizardLayoutSectionItem
    {
        public int OptionValue { get; set; }
    }
}
