namespace RENDALOR.Toolbox.CS.Declarations.GapFilling.Options
{
    /// <summary>
    /// Which equation of a QSAR model the state predicts with: the original or the one fitted again on the category.
    /// </summary>
    public class GfEquationOptions
    {
        public bool useRecalcEquation { get; set; }
    }
}
