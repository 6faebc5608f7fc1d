/*
 * Carries a prediction report layout, the chemical it reports on and a justification document type
 * to the session call UpdateJustificationDocReportLayout, named after the parameters' type; the
 * answer returns the changed layout in ResultLayout.
 */
using RENDALOR.Toolbox.CS.Declarations.Reporting.Layout.Prediction;
using RENDALOR.Toolbox.CS.Declarations.Reporting.RAAF;
using RENDALOR.Toolbox.CS.Declarations.Target;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.RAAF
{
    /// <summary>
    /// Turns the layout of a prediction report into one with the given justification document appended.
    /// </summary>
    public class UpdateJustificationDocReportLayoutAPIParameters : SessionListParameters
    {
        /// <summary>
        /// The document and list ids are read from the chemical, so the call works on the list that
        /// holds it.
        /// </summary>
        public UpdateJustificationDocReportLayoutAPIParameters(ChemicalId chemical, PredictionReportLayoutTB4 layout, JustificationDocumentType justificationType)
            : base(chemical.DocumentId, chemical.ListId)
        {
            Chemical = chemical;
            Layout = layout;
            JustificationType = justificationType;
        }

        public ChemicalId Chemical { get; }

        public PredictionReportLayoutTB4 Layout { get; }

        public JustificationDocumentType JustificationType { get; }
    }

    public class UpdateJustificationDocReportLayoutAPIResult : SessionBasicResult
    {
        /// <summary>
        /// Set by the server as the layout with the justification document added.
        /// </summary>
        public PredictionReportLayoutTB4 ResultLayout { get; set; }
    }
}
