namespace RENDALOR.Toolbox.CS.Declarations.Wizard.Layout.Components.SectionItemElements
{
    /// <summary>
    /// A choice between two texts; none is picked until the user picks one.
    /// </summary>
    public class ChoiceString
    {
        public string Choice1 { get; set; }

        public string Choice2 { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the first choice is picked, false when the second, null when none.
        /// </summary>
        public bool? FirstChoicePicked { get; set; }

        /// <summary>
        /// Gets the picked text, or null.
        /// </summary>
        public string PickedChoice => FirstChoicePicked == null ? null : FirstChoicePicked.Value ? Choice1 : Choice2;

        public override string ToString() => $"{Choice1} / {Choice2}";
    }
}
