namespace RENDALOR.Toolbox.CS.Declarations.GapFilling.Options
{
    /// <summary>
    /// The options of an external (set) QSAR model: whether its original equation or one fitted again is used.
    /// </summary>
    public class GFExternalQsarOptions
    {
        public bool UseOriginalEquation { get; set; } = true;

        /// <summary>
        /// Gets or sets the external QSAR model.
        /// </summary>
        public ExternalQsarReference external { get; set; } = new ExternalQsarReference();
    }

    /// <summary>
    /// The QSAR model of the toolbox an external QSAR state predicts with.
    /// </summary>
    public class ExternalQsarReference
    {
        public System.Guid qsarId { get; set; }
    }
}
