namespace RENDALOR.Toolbox.CS.Declarations.Wizard.Layout.Components.SectionItemElements
{
    /// <summary>
    /// A gap in a text that the user fills; <see cref="DefaultText"/> says what goes there.
    /// </summary>
    public class FreeTextString
    {
        public string FreeText { get; set; }

        public string DefaultText { get; set; }

        public string TooltipText { get; set; }
    }
}
