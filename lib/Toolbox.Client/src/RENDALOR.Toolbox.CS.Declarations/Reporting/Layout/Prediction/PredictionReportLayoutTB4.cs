using RENDALOR.Toolbox.CS.Declarations.Reporting.RAAF;

namespace RENDALOR.Toolbox.CS.Declarations.Reporting.Layout.Prediction
{
    /// <summary>
    /// Layout of the report of a prediction.
    /// </summary>
    public class PredictionReportLayoutTB4 : SingleReportLayout
    {
        /// <summary>
        /// Gets or sets a value indicating whether a read-across justification (RAAF) document may be appended.
        /// </summary>
        public bool CanAppendRaafJustification { get; set; }

        /// <summary>
        /// Gets or sets the justification document appended to the report.
        /// </summary>
        public JustificationDocumentType JustificationType { get; set; }
    }
}
