using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using RENDALOR.Toolbox.CS.Declarations.Reporting.Layout;
using RENDALOR.Toolbox.CS.Declarations.Reporting.Layout.Prediction;
using RENDALOR.Toolbox.CS.Declarations.Reporting.RAAF;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.RAAF;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Reporting;
using RENDALOR.Toolbox.CS.Declarations.Target;
using RENDALOR.Toolbox.CS.Declarations.Wizard.Layout.Components.SectionItems;
using Toolbox.Client;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.DataStructures;
using Toolbox.General;
using Toolbox.General.Objects.Qsars;
using Toolbox.General.Server;
using Toolbox.General.UserData;
using Toolbox.Infrastructure.Declarations;
using Toolbox.Shared.Reporting.File;
using Xunit;

namespace Toolbox.Tests.Report
{
    /// <summary>
    /// Each job of the Report tab from its session calls to the files that come back: the program's client over the
    /// Toolbox server stand-in, with the layouts the server gives and the data of its store.
    /// </summary>
    public class ReportJobsTests
    {
        private readonly ToolboxClient _client = new ToolboxClient(new global::ToolboxServer.ToolboxServer());

        [Fact]
        public async Task PredictionReport_IsMadeFromTheLayoutAndTheUserData()
        {
            var list = await Search("Formaldehyde");
            var chemical = new Chemical(list, list.Single());
            var producer = list.FindResultProducer(new[] { "Ecotoxicological Information", "Aquatic Toxicity", "LC50", "Fish" });

            var layoutResult = await _client.GetDefaultPredictionPdfLayoutAsync(chemical, 7, producer);
            var layout = Assert.IsType<PredictionReportLayoutTB4>(layoutResult.ReportLayout);
            Assert.Equal(7, Assert.Single(layoutResult.PredictionIds).Id);
            UserText(layout, "Author").Text = "J. Smith";
            UserText(layout, "Author").WriteTo(layoutResult.UserData[7]);

            var files = await Report<CreatePredictionPdfReportAPIParameters, CreatePredictionPdfReportAPIResult>(list,
                new CreatePredictionPdfReportAPIParameters(chemical, 7, producer.Id, layout, layoutResult.UserData, null));

            var text = Assert.Single(files, f => f.Caption == "Prediction report - Formaldehyde" && f.Extension == "txt").Text;
            Assert.Contains("Fish", text);
            Assert.Contains("Author: J. Smith", text);
            Assert.Contains("CAS 50-00-0", text);
        }

        [Fact]
        public async Task PredictionReport_OfAChemicalNotInTheListSaysWhy()
        {
            var list = await Search("Formaldehyde");
            var other = new Chemical(list, new RENDALOR.Toolbox.CS.Declarations.Substance.ChemicalRef(Guid.NewGuid()));

            var layoutResult = await _client.GetDefaultPredictionPdfLayoutAsync(other, 7, list.Document.OwnerClient.StaticProducers.RootProducers[0]);

            Assert.Null(layoutResult.ReportLayout);
            Assert.Contains("has no chemical", layoutResult.ErrorMsg);
        }

        [Fact]
        public async Task DataMatrixReport_OfTheSelectedListHoldsItsChemicalsAndData()
        {
            var list = await Search("alcohol");
            var cell = new DataMatrixCell(false, list.Document, list, null, null, null);
            var layout = _client.GetDefaultDataMatrixReportLayout(cell.Document.Id, cell.List.Id, true, true);

            var parameters = new CreateDataMatrixReportAPIParameters(cell.List, layout);
            var file = Assert.Single(await Report<CreateDataMatrixReportAPIParameters, CreateDataMatrixReportAPIResult>(cell.List, parameters));

            Assert.Equal((list.Document.Id, list.Id), (parameters.DocumentId, parameters.ListId));
            Assert.Equal($"Data matrix - {list.Caption}", file.Caption);
            var rows = file.Text.Trim().Split(Environment.NewLine);
            Assert.Equal(1 + list.Count, rows.Length);
            Assert.Contains(rows, r => r.StartsWith("64-17-5\tEthanol\tCCO\t14200; 11200"));
        }

        [Fact]
        public async Task CategoryReport_ShowsTheVisibleSectionsWithTheMembersAndTheirData()
        {
            var list = await Search("alcohol");
            _client.GetDefaultCcrfReportLayout(list.Document.Id, list.Id, out var layout, out var userData);

            var file = Assert.Single(await Report<CreateChemicalCategoryReportAPIParameters, CreateChemicalCategoryReportAPIResult>(list,
                new CreateChemicalCategoryReportAPIParameters(list, layout, userData)));

            Assert.Equal($"Category report - {list.Caption}", file.Caption);
            Assert.Contains($"Category definition: Chemicals of the list {list.Caption}", file.Text);
            Assert.Contains("67-56-1\tMethanol\tCO", file.Text);
            Assert.Contains("Ethanol\tEcotoxicological Information / Aquatic Toxicity / LC50 / Fish\t14200; 11200 mg/L", file.Text);
        }

        [Fact]
        public async Task QmrfReport_OfAQsarOfTheStore_AndOfAnUnknownQsar()
        {
            var qsar = _client.Qsars.Single(q => q.Caption == "Fish LC50 from log Kow");
            QmrfReportLayout layout = null;
            ToolboxQmrfData data = null;
            _client.GetDefaultQmrfReportLayout(qsar.Guid, ref layout, ref data);
            UserText(layout, "Comments").Text = "Valid for alcohols";
            UserText(layout, "Comments").WriteTo(data);

            var file = Assert.Single(await Report<CreateQmrfReportAPIParameters, CreateQmrfReportAPIResult>(null,
                new CreateQmrfReportAPIParameters(-1, qsar.Guid, data, layout)));
            Assert.Equal("QMRF - Fish LC50 from log Kow", file.Caption);
            Assert.Contains("Endpoint: Ecotoxicological Information / Aquatic Toxicity / LC50 / Fish", file.Text);
            Assert.Contains("Comments: Valid for alcohols", file.Text);

            var unknown = Guid.NewGuid();
            QmrfReportLayout noLayout = null;
            ToolboxQmrfData noData = null;
            _client.GetDefaultQmrfReportLayout(unknown, ref noLayout, ref noData);
            var result = await _client.ExecuteSessionActionAsync<CreateQmrfReportAPIParameters, CreateQmrfReportAPIResult>("QMRF", null, null,
                new CreateQmrfReportAPIParameters(-1, unknown, noData, noLayout));
            Assert.Null(noLayout);
            Assert.Contains("There is no QMRF", result.NoQmrfMsg);
            Assert.Empty(ReportFileTools.GetReportFiles(result.FullContent));
        }

        [Fact]
        public async Task InfoItems_AddedToAListAreListedAndUpdated()
        {
            var list = await Search("alcohol");
            var available = (await _client.GetInfoItemsAsync(list, true, false, null)).ToList();
            Assert.Equal(_client.Profilers.Count() + 2, available.Count);
            Assert.Empty(await _client.GetInfoItemsAsync(list, false, true, null));

            var item = available[0].InfoItem.DeepClone();
            item.Id = Guid.NewGuid();
            await _client.AddInfoItemAsync(list, item);
            item.Caption = "Renamed";
            await _client.UpdateInfoItemAsync(list, item.DeepClone());

            var added = Assert.Single(await _client.GetInfoItemsAsync(list, false, true, null));
            Assert.Equal((item.Id, "Renamed", list.Id), (added.InfoItem.Id, added.InfoItem.Caption, added.ListId));
            var missing = item.DeepClone();
            missing.Id = Guid.NewGuid();
            await Assert.ThrowsAsync<InvalidOperationException>(() => _client.UpdateInfoItemAsync(list, missing));
        }

        [Fact]
        public async Task JustificationDocument_IsAppendedToThePredictionLayoutAndRemovedAgain()
        {
            var list = await Search("Formaldehyde");
            var chemical = new ChemicalId(list.Document.Id, list.Id, list.Single().Id);
            var layout = (PredictionReportLayoutTB4)(await _client.GetDefaultPredictionPdfLayoutAsync(new Chemical(list, list.Single()), 3,
                list.Document.OwnerClient.StaticProducers.RootProducers[0])).ReportLayout;

            var raaf = await Justify(list, chemical, layout, JustificationDocumentType.Raaf3);
            var removed = await Justify(list, chemical, raaf, JustificationDocumentType.Base);

            Assert.Equal(layout.Sections.Count + 2, raaf.GetVisibleSections().Count());
            Assert.Equal(JustificationDocumentType.Raaf3, raaf.JustificationType);
            Assert.Equal(layout.Sections.Select(s => s.Guid), removed.Sections.Select(s => s.Guid));
        }

        private async Task<PredictionReportLayoutTB4> Justify(IChemicalList list, ChemicalId chemical, PredictionReportLayoutTB4 layout, JustificationDocumentType type)
        {
            var result = await _client.ExecuteSessionActionAsync<UpdateJustificationDocReportLayoutAPIParameters, UpdateJustificationDocReportLayoutAPIResult>(
                "Justification", list.Document, list, new UpdateJustificationDocReportLayoutAPIParameters(chemical, layout, type));
            return result.ResultLayout;
        }

        private async Task<IChemicalList> Search(string name)
        {
            var document = await _client.CreateNewDocumentAsync("Report", StereoMode.IgnoreStereo);
            return await _client.SearchByNameAsync(document, name, SearchNameOptions.Contains);
        }

        private async Task<List<(string Caption, string Extension, string Text)>> Report<TParameters, TResult>(IChemicalList list, TParameters parameters)
            where TResult : SessionReportAPIResult
        {
            var result = await _client.ExecuteSessionActionAsync<TParameters, TResult>("Creating report", list?.Document, list, parameters);
            Assert.True(result.Success, result.ErrorMessage);
            return ReportFileTools.GetReportFiles(result.FullContent)
                .Select(f => (f.Caption, f.Extension, Encoding.UTF8.GetString(f.Content.ToArray())))
                .ToList();
        }

        private static WizardLayoutUserTextSectionItem UserText(SingleReportLayout layout, string caption) =>
            layout.Sections.SelectMany(s => s.SectionItems).OfType<WizardLayoutUserTextSectionItem>().Single(i => i.Caption == caption);
    }
}
