using RENDALOR.Toolbox.CS.Declarations.Results;
using Toolbox.General.Data;

namespace RENDALOR.Toolbox.CS.Declarations.Tools
{
    public static class ToolboxResultExtensions
    {
        /// <summary>
        /// True when the data point of the result is a prediction.
        /// </summary>
        public static bool IsPredictionResult(this ToolboxDataPointResult result)
        {
            return result.Data != null && result.Data.IsPrediction();
        }
    }
}
