namespace RENDALOR.Toolbox.CS.Declarations.Session
{
    /// <summary>
    /// General options of the session.
    /// </summary>
    public class GeneralOptions
    {
        /// <summary>
        /// Gets or sets a value indicating whether the server keeps the values it calculated and gives them again.
        /// </summary>
        public bool UseCalculatorCache { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether the server keeps the values of external calculators and gives them again.
        /// </summary>
        public bool UseExternalCalculatorCache { get; set; } = true;

        public ListFormattingOptions ListFormattingOptions { get; set; } = new ListFormattingOptions();
    }
}
