using RENDALOR.Toolbox.CS.Declarations.Reporting.RAAF;

namespace RENDALOR.Toolbox.CS.Declarations.Reporting.Layout.Prediction
{
    /// <summary>
    /// Layout of the report of a prediction
    /// </summary>
    public class PredictionReportLayoutTB4 : SingleReportLayout
    {
        /// <summary>
        /// Whether a read-across justification (RAAF) document may be appended
        /// </summary>
        public bool CanAppendRaafJustification { get; set; }

        /// <summary>
        /// The justification document appended to the report
        /// </summary>
        public JustificationDocumentType JustificationType { get; set; }
    }
}
