/*
 * Checks that each kind of report (category, data matrix, QMRF, prediction) comes back from
 * ReportService.ReportAsync as one UTF-8 text file. Each test builds the same parameters that the
 * matching wizard's Finish would send. xUnit makes a new instance for each test, so every test
 * starts the program again through TheProgram.Start, and its client field and service come from
 * that start. Tests that need chemicals first make a document and search it for alcohols. Two of
 * them also accept a read-across prediction, so there is a predicted value to show. Text checks
 * each file's caption and extension before decoding its content.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using RENDALOR.Toolbox.CS.Declarations.Reporting.Layout;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Reporting;
using RENDALOR.Toolbox.CS.Declarations.Wizard.Layout.Components.SectionItems;
using Toolbox.App.Services;
using Toolbox.Client;
using Toolbox.Client.Declarations;
using Toolbox.General;
using Toolbox.General.Data;
using Toolbox.General.Objects.Qsars;
using Toolbox.General.Predictions;
using Toolbox.General.Server;
using Toolbox.Infrastructure.Declarations;
using Toolbox.Infrastructure.Tools;
using Toolbox.Modules.Report;
using Toolbox.Shared.Reporting.File;
using Xunit;

namespace Toolbox.Tests.Report
{
    /// <summary>
    /// The Report tab's reports through the report service (Toolbox.Modules.Report) over the program's client and the stand-in. The
    /// wizards are WPF windows: a test sends through the service's ReportAsync what a wizard's Finish sends. The tab's
    /// controller reads the document tree and the data matrix, which are WPF: it is read.
    /// </summary>
    public class ReportJobsTests
    {
        /// <summary>
        /// Path of the fish LC50 endpoint from its top category down to the leaf. The gap filling
        /// and the data matrix row lookup both use it, so they point at the same row.
        /// </summary>
        private static readonly string[] FishRow = { "Ecotoxicological Information", "Aquatic Toxicity", "LC50", "Fish" };
        private readonly ToolboxClient _client = TheProgram.Start();
        /// <summary>
        /// The service gets its ToolboxClientService through ClientService here, before any
        /// ReportAsync call is made on it.
        /// </summary>
        private readonly ReportService _service = new ReportService { ClientService = new ToolboxClientService() };

        private async Task<IChemicalList> AlcoholsAsync()
        {
            // Makes a new empty document that ignores stereo, then fills a list with the chemicals
            // whose names contain "anol". The tests expect Ethanol and 1-Propanol among them.
            var document = await _client.CreateNewDocumentAsync("Report", StereoMode.IgnoreStereo);
            return await _client.SearchByNameAsync(document, "anol", SearchNameOptions.Contains);
        }

        /// <summary>
        /// Accepts the read-across of 1-Propanol's fish LC50 from the other alcohols by log Kow, and gives 1-Propanol.
        /// </summary>
        private async Task<IChemical> AcceptedPredictionAsync(IChemicalList list)
        {
            // Reads every index of the list through list.Chemical. Single fails the test unless
            // exactly one chemical has "1-Propanol" as its first name.
            var target = Enumerable.Range(0, list.Count).Select(list.Chemical).Single(c => c.Names[0] == "1-Propanol");
            // Read-across of the target's fish LC50 from the list's other chemicals, using log Kow
            // as the descriptor.
            var gapFilling = await _client.CreateGapFillingListAsync(list, target.ChemRef, FishRow, "log Kow", ToolboxPredictionApproach.ReadAcross);
            // Accepting stores the prediction. The data matrix then shows it marked "(predicted)",
            // and the prediction test finds it in the target's cell.
            await gapFilling.ActiveGapFillingSession.AcceptPrediction(gapFilling);
            return target;
        }

        private static string Text(ReportFile file, string caption)
        {
            // Comparing a tuple checks caption and extension together, so a failure shows both
            // values.
            Assert.Equal((caption, "txt"), (file.Caption, file.Extension));
            return Encoding.UTF8.GetString(file.Content.ToArray());
        }

        [Fact]
        public async Task CategoryReport_KeepsThePrefilledItemOfTheListsLayoutAfterTheBasketsOk()
        {
            var list = await AlcoholsAsync();
            _client.GetDefaultCcrfReportLayout(list.Document.Id, list.Id, out var layout, out var userData);
            // Takes the first profilers relevancy item in section order. Its CustomInfo is changed
            // in place, so the change reaches the layout that is sent to the report.
            var infos = layout.Sections.SelectMany(s => s.SectionItems).OfType<WizardLayoutProfilersRelevancySectionItem>().First().CustomInfo;

            // the basket ticks the list's items that the section holds, and its OK leaves the section the ticked items
            var items = await _client.GetInfoItemsAsync(list, true, true, null);
            // Keeps the items in the order GetInfoItemsAsync gives them, not in the section's
            // order. Any section entry whose id is not among the list's items is dropped.
            infos.CustomInfos = items.Where(i => infos.CustomInfos.Any(c => c.InfoItem.Id == i.InfoItem.Id)).ToList();

            // Assert.Single fails unless the service returns exactly one file.
            var file = Assert.Single(await _service.ReportAsync<CreateChemicalCategoryReportAPIParameters, CreateChemicalCategoryReportAPIResult>(
                new CreateChemicalCategoryReportAPIParameters(list, layout, userData), list));
            Assert.Contains("[Category] Chemical profile (Organic functional groups)", Text(file, $"Category report - {list.Caption}"));
        }

        [Fact]
        public async Task DataMatrixReport_FinishesWithATextFileOfTheList_WithItsPredictionsMarkedAsPredicted()
        {
            var list = await AlcoholsAsync();
            await AcceptedPredictionAsync(list);

            var layout = _client.GetDefaultDataMatrixReportLayout(list.Document.Id, list.Id, true, true);
            var file = Assert.Single(await _service.ReportAsync<CreateDataMatrixReportAPIParameters, CreateDataMatrixReportAPIResult>(
                new CreateDataMatrixReportAPIParameters(list, layout), list));

            var text = Text(file, $"Data matrix - {list.Caption}");
            // Ethanol's two measured values are joined by "; ". 1-Propanol's accepted read-across
            // value follows its measured value, tagged "(predicted)".
            Assert.Contains("64-17-5\tEthanol\tCCO\t14200; 11200", text);
            Assert.Contains("71-23-8\t1-Propanol\tCCCO\t4555; 8.45E+03 (predicted)", text);
        }

        [Fact]
        public async Task QmrfReport_KeepsTheQsarsDataThatTheWizardStartsWith()
        {
            // Fails unless exactly one QSAR has this caption. layout and data start as null and
            // are filled through ref.
            var qsar = _client.Qsars.Single(q => q.Caption == "Fish LC50 from log Kow");
            QmrfReportLayout layout = null;
            ToolboxQmrfData data = null;
            _client.GetDefaultQmrfReportLayout(qsar.Guid, ref layout, ref data);

            // Finish writes each text box of the wizard into the QMRF's data
            foreach (var item in layout.Sections.SelectMany(s => s.SectionItems).OfType<WizardLayoutUserTextSectionItem>())
            {
                item.WriteTo(data);
            }

            // No list is passed. The QMRF is built only from the QSAR's Guid, the data that
            // WriteTo filled, and the layout.
            var file = Assert.Single(await _service.ReportAsync<CreateQmrfReportAPIParameters, CreateQmrfReportAPIResult>(
                new CreateQmrfReportAPIParameters(-1, qsar.Guid, data, layout), null));

            var text = Text(file, "QMRF - Fish LC50 from log Kow");
            Assert.Contains("Software: Toolbox", text);
            Assert.Contains("Endpoint: Ecotoxicological Information / Aquatic Toxicity / LC50 / Fish", text);
        }

        [Fact]
        public async Task PredictionReport_OfAnAcceptedGapFilling_IsNoBatchModePrediction_AndNamesItsValueAndAnalogues()
        {
            var list = await AlcoholsAsync();
            var target = await AcceptedPredictionAsync(list);

            // the controller takes the prediction of the selected data cell
            var row = list.FindResultProducer(FishRow);
            // Points a cell at the fish LC50 row and the target's column. Single checks that the
            // cell holds exactly one prediction.
            var prediction = Assert.Single(DataMatrixTools.GetPredictionsFromSelectedCell(new DataMatrixCell(false, list.Document, list, row, target, null)));
            Assert.Equal(DataType.PredictionReadAcross, prediction.DataType);
            // An accepted gap filling of one target must not count as a batch-mode prediction.
            Assert.False(_service.IsBatchModePrediction(list.Document, prediction));

            var layout = await _client.GetDefaultPredictionPdfLayoutAsync(target, prediction.DataId, row);
            var file = Assert.Single(await _service.ReportAsync<CreatePredictionPdfReportAPIParameters, CreatePredictionPdfReportAPIResult>(
                new CreatePredictionPdfReportAPIParameters(target, prediction.DataId, row.Id, layout.ReportLayout, layout.UserData, null), list));
            var text = Text(file, "Prediction report - 1-Propanol");
            Assert.Contains("CAS 71-23-8", text);
            Assert.Contains("Predicted value: 8.45E+03 mg/L", text);
            Assert.Contains("Approach: read-across of 4 analogues", text);
            // The prediction report names the target by its CAS number, but it must not contain
            // the data matrix's tab-separated row.
            Assert.DoesNotContain("71-23-8\t1-Propanol", text);
        }
    }
}
