namespace RENDALOR.Math.Statistics
{
    /// <summary>Statistics of a parametric model at its train data.</summary>
    public class ParametricModelStatistics
    {
        /// <summary>Residual standard error, sqrt(SSE / (n - p)); null when not computed.</summary>
        public double? errorDispersion;

        /// <summary>Clears the statistics.</summary>
        public void Clear()
        {
            errorDispersion = null;
        }
    }
}
