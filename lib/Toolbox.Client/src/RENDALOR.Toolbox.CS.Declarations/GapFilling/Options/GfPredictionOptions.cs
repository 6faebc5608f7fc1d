using Toolbox.General.Predictions;

namespace RENDALOR.Toolbox.CS.Declarations.GapFilling.Options
{
    /// <summary>
    /// How a gap filling state predicts: its approach, the approach's options, the confidence level and
    /// whether the target's own data are used.
    /// </summary>
    public class GfPredictionOptions
    {
        public ToolboxPredictionApproach approach { get; set; }

        /// <summary>
        /// Gets or sets the options of the approach (<see cref="GFExternalQsarOptions"/> for an external QSAR).
        /// </summary>
        public object approachOptions { get; set; }

        /// <summary>
        /// Gets or sets the confidence level of the prediction's interval.
        /// </summary>
        public double confidenceLevel { get; set; } = 0.95;

        public bool? useTargetData { get; set; } = false;

        /// <summary>
        /// Gets or sets the number of nearest analogues a read-across takes.
        /// </summary>
        public int neighbours { get; set; } = 5;

        public GfPredictionOptions Clone() => (GfPredictionOptions)MemberwiseClone();
    }
}
