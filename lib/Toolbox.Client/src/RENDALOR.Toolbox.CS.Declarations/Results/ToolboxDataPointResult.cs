using Toolbox.General.Data;

namespace RENDALOR.Toolbox.CS.Declarations.Results
{
    /// <summary>
    /// A result holding one data point (measured or predicted).
    /// </summary>
    public class ToolboxDataPointResult : ToolboxResult
    {
        /// <summary>
        /// The data point.
        /// </summary>
        public IData Data { get; set; }
    }
}
