using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Wizard.InfoItems;
using RENDALOR.Toolbox.CS.Declarations.Results;
using System.Collections.Generic;
using System.Threading.Tasks;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.Report;
using Toolbox.Infrastructure.Services.Models;

namespace Toolbox.Infrastructure.Services
{
    /// <summary>
    /// The prediction report methods all take the same triple: the result, its chemical and the
    /// producer that made it.
    /// </summary>
    public interface IReportService
    {
        /// <summary>
        /// Saves and opens the prediction report ONLY if perofmred for a 'Single' target, else it has no effect
        /// </summary>
        Task<ReportResults> SavePredictionReportAsync(
            ToolboxDataPointResult prediction,
            IChemical chemical,
            IResultProducer resultProducer);

        /// <summary>
        /// This is used only for Bulk/S:UI mode. This will report the use the directory based information items settings.
        /// </summary>
        Task ReportPredictionAsync(
            ToolboxDataPointResult prediction,
            IChemical chemical,
            IResultProducer resultProducer);

        /// <summary>
        /// Generates the prediction report for the selected result, matching it on a chemical query level
        /// (InfoItemsChemQuery); the same queries are used on the wizard and PDF generation such that
        /// only a directory based query is <ref>RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Wizard.InfoItems.WizardInfoItemsChemQuery.Directory</ref>
        /// only a set that has been saved is <ref>RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Wizard.InfoItems.WizardInfoItemsChemQuery.Set</ref> and only the
        /// result of the first chemical and/or the result from the selected chemical is <ref>RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Wizard.InfoItems.WizardInfoItemsChemQuery.Chemical</ref>
        /// </summary>
        /// <param name="prediction">The prediction result</param>
        /// <param name="chemical">The prediction chemical</param>
        /// <param name="resultProducer">The producer of the result</param>
        /// <returns>The file location of the saved PDF</returns>
        Task<IEnumerable<Shared.Reporting.File.IReportFile>> SaveDefaultPredictionReportAsync(
            ToolboxDataPointResult prediction,
            IChemical chemical,
            IResultProducer resultProducer);

        /// <summary>
        /// Previews (without saving) an (always single) prediction report for the IDocument scope/chemlist for
        /// the selected infoItems set. This uses the RENDALOR.Toolbox.CS.Declarations.Information.Set.InfoItemsSetReportOptions.Instance
        /// report dialog design data
        /// </summary>
        Task PreviewInformationItemsInPdf(
            List<InfoItemRef> infoItems, int chemicalsToUse,
            ReportLayoutPredictionID predictionId, IChemicalList chemList);

        /// <summary>
        /// Takes only the Guid of the model, where the other reports need a chemical list and
        /// document. These three calls are synchronous.
        /// </summary>
        void ReportQmrf(System.Guid qsarGuid);

        void ReportCcrf(IChemicalList chemList, IDocument document);

        void ReportDataMatrix(IChemicalList chemList, IDocument document);

        /// <summary>
        /// Needs both the document and the prediction, so batch mode is judged per prediction, not
        /// from the document alone.
        /// </summary>
        bool IsBatchModePrediction(IDocument document, ToolboxDataPointResult prediction);
    }
}
