using RENDALOR.Toolbox.CS.Declarations.Substance;
using Toolbox.Client.Declarations.DataStructures;

namespace Toolbox.Client.Declarations.Report
{
    /// <summary>
    /// Identifies a prediction that a report layout reports.
    /// </summary>
    public class ReportLayoutPredictionID
    {
        /// <summary>
        /// The prediction, with its chemical found in the document.
        /// </summary>
        public ReportLayoutPredictionID(IDocument document, PredictionRef predictionId)
        {
            PredictionId = predictionId;
            var list = document.FindListById(predictionId.Chemical.ListId) ?? document;
            Chemical = new Chemical(list, new ChemicalRef(predictionId.Chemical.ChemId));
        }

        public PredictionRef PredictionId { get; }

        public IChemical Chemical { get; }
    }
}
