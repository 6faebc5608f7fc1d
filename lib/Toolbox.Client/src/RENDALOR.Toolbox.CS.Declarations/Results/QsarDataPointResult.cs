
namespace RENDALOR.Toolbox.CS.Declarations.Results
{
    /// <summary>
    /// A data point predicted by a QSAR model
    /// </summary>
    public class QsarDataPointResult : ToolboxDataPointResult
    {
        /// <summary>
        /// The QSAR model that made the prediction
        /// </summary>
        public ToolboxObjectsMetadata.ToolboxObjectInfo ObjectId { get; set; }
    }
}
