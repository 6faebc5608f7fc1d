/*
 * Cache entry holding the ReportLayoutResult of one prediction. Its key combines the chemical's
 * document, list and chemical ids with the producing tree position's Id and the prediction id.
 */
using RENDALOR.Toolbox.CS.Declarations.Target;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.Report;
using Toolbox.UI.WPF.Controls.Wizard.LayoutCache;
using Toolbox.UI.WPF.Controls.Wizard.Wizards;

namespace Toolbox.Modules.Report.Cache
{
    public class PredictionLayoutCacheResult : BaseLayoutCacheResult
    {
        private ReportLayoutResult _predictionReportLayoutResult;

        public ReportLayoutResult PredictionReportLayoutResult
        {
            get
            {
                return this._predictionReportLayoutResult;
            }
            private set
            {
                this._predictionReportLayoutResult = value;
            }
        }

        public PredictionLayoutCacheResult(IChemical chem, int predictionId, IResultProducer treePosition, ReportLayoutResult predictionReportLayoutResult)
        {
            base.Key = GetKey(chem, predictionId, treePosition);
            this.PredictionReportLayoutResult = predictionReportLayoutResult;
        }

        /// <summary>
        /// chem must also implement IListId and IChemicalId, or the explicit casts throw
        /// InvalidCastException, and a null treePosition throws NullReferenceException. Two
        /// predictions that differ in any of the five ids get distinct keys.
        /// </summary>
        public static string GetKey(IChemical chem, int predictionId, IResultProducer treePosition)
        {
            return $"Type:{typeof(PredictionLayoutCacheResult)}DocID:{((IListId)chem).DocumentId}ListID:{((IListId)chem).ListId}ProducerID:{treePosition.Id}ChemicalID{((IChemicalId)chem).ChemId.ToString()}PredictionID:{predictionId}";
        }
    }
}
