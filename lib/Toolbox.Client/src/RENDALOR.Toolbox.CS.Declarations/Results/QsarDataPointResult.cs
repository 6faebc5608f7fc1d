namespace RENDALOR.Toolbox.CS.Declarations.Results
{
    /// <summary>
    /// A data point predicted by a QSAR, with the error of the QSAR when it could not predict.
    /// </summary>
    public class QsarDataPointResult : ToolboxDataPointResult
    {
        /// <summary>
        /// Gets or sets the QSAR model that made the prediction.
        /// </summary>
        public ToolboxObjectsMetadata.ToolboxObjectInfo ObjectId { get; set; }

        public string ErrorMessage { get; set; }
    }
}
