namespace RENDALOR.Toolbox.CS.Declarations.GapFilling.Options
{
    /// <summary>
    /// The options of an external (set) QSAR model: whether its original equation or one fitted again is used.
    /// </summary>
    public class GFExternalQsarOptions
    {
        public bool UseOriginalEquation { get; set; } = true;
    }
}
