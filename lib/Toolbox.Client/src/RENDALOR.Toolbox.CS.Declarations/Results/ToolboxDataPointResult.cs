using Toolbox.General.Data;

namespace RENDALOR.Toolbox.CS.Declarations.Results
{
    /// <summary>
    /// A result holding one data point (measured or predicted).
    /// </summary>
    public class ToolboxDataPointResult : ToolboxResult
    {
        /// <summary>
        /// Gets or sets the data point.
        /// </summary>
        public IData Data { get; set; }

        /// <summary>
        /// Gets or sets the id of the data point in the session.
        /// </summary>
        public int DataId { get; set; }

        /// <summary>
        /// Gets a value indicating whether the data point is a prediction.
        /// </summary>
        public bool IsPrediction => Tools.ToolboxResultExtensions.IsPredictionResult(this);

        /// <summary>
        /// Gets or sets a value indicating whether the value was measured, predicted (and how) or calculated.
        /// </summary>
        public DataType DataType { get; set; }
    }
}
