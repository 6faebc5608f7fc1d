using Toolbox.General.Objects.Qsars;
namespace Toolbox.General.Statistics
{
    /// <summary>
    /// TB440-2325 Interface to handle ToolboxRatio statistics.
    /// </summary>
    public interface IToolboxRatioModelStatistics : IToolboxModelStatistics
    {
        /// <summary>
        /// The R squared value.
        /// </summary>
        double? R2 { get; }

        /// <summary>
        /// The Adjusted R squared value.
        /// </summary>
        double? R2adj { get; }

        /// <summary>
        /// The Q squared value.
        /// </summary>
        double? Q2 { get; }

        /// <summary>
        /// The Sum of Square Residuals.
        /// </summary>
        double? SSR { get; }

        /// <summary>
        /// The Sariance of the Residuals.
        /// </summary>
        double? Sdev { get; }

        /// <summary>
        /// The Standard Deviation on Residuals.
        /// </summary>
        double? S { get; }

        /// <summary>
        /// The Fisher value.
        /// </summary>
        double? Fisher { get; }

        /// <summary>
        /// The Fisher F(a,p,d) threshold value.
        /// </summary>
        double? FisherThreshold { get; }

        /// <summary>
        /// The Conficence level value.
        /// </summary>
        double? ConfLevel { get; }

        /// <summary>
        /// The Dispersion error value.
        /// </summary>
        double? ErrorDispersion { get; }

        /// <summary>
        /// The mean value of the target(y).
        /// </summary>
        double? XMean { get; }

        /// <summary>
        /// The sum of Squares of the predictor(X variable).
        /// </summary>
        double? SSX { get; }
    }
}
