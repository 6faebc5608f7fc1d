using System;
using System.Linq;
using System.Threading.Tasks;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.History;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Options;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using Toolbox.Client;
using Toolbox.Client.Declarations;
using Toolbox.General;
using Toolbox.General.ChemicalList;
using Toolbox.General.Predictions;
using Xunit;

namespace Toolbox.Tests.GapFilling
{
    /// <summary>
    /// The gap filling session of the client over the server stand-in: fish LC50 (mg/L) against log Kow.
    /// </summary>
    public class GapFillingSessionTests
    {
        private static readonly string[] FishLC50 = { "Ecotoxicological Information", "Aquatic Toxicity", "LC50", "Fish" };
        private readonly ToolboxServer.ToolboxServer _server = new ToolboxServer.ToolboxServer();
        private readonly ToolboxClient _client;

        public GapFillingSessionTests()
        {
            // an accepted prediction becomes data in the endpoint's unit
            _ = Toolbox.Tests.General.TestUnits.Group;
            _client = new ToolboxClient(_server);
        }

        private ChemicalRef Chemical(string name) => new ChemicalRef(_server.Store.Chemicals.Single(c => c.Names[0] == name).Id);

        private async Task<IGapFillingStateList> GapFillingAsync(string target, ToolboxPredictionApproach approach, params string[] category)
        {
            var document = await _client.CreateNewDocumentAsync("Gap filling", StereoMode.IgnoreStereo);
            var list = await _client.CreateSubListAsync("Category", ChemListType.UserSelection, string.Empty, document, null, category.Select(Chemical));
            return await _client.CreateGapFillingListAsync(list, Chemical(target), FishLC50, "log Kow", approach);
        }

        [Fact]
        public async Task ReadAcrossPredictsTheMeanOfTheNearestAnaloguesByDescriptor()
        {
            // p-Cresol (log Kow 1.94): nearest are benzene (2.13, 5.3) and phenol (1.46, 8.9) -> (5.3 + 8.9) / 2
            var list = await GapFillingAsync("p-Cresol", ToolboxPredictionApproach.ReadAcross, "Benzene", "Toluene", "Ethylbenzene", "Phenol");
            list.StateEntryOption.PredictionOptions.neighbours = 2;
            await list.ActiveGapFillingSession.ChangeConfidenceLevel(list, 0.95);

            Assert.Equal(7.1, list.StateInformation.Prediction.Value, 6);
            Assert.Equal(4, list.StateInformation.RemainingDataIds.Count());
        }

        [Fact]
        public async Task TrendAnalysisPredictsFromTheLeastSquaresLine()
        {
            // x = 2.13, 2.73, 3.15; y = 5.3, 5.5, 4.2: mean x 2.67, mean y 5.0, Sxy = -0.516, Sxx = 0.5256
            // o-Xylene (3.12): 5.0 + (-0.516 / 0.5256) * (3.12 - 2.67)
            var list = await GapFillingAsync("o-Xylene", ToolboxPredictionApproach.TrendAnalysis, "Benzene", "Toluene", "Ethylbenzene");

            Assert.Equal(5.0 - 0.516 / 0.5256 * 0.45, list.StateInformation.Prediction.Value, 6);
            var statistics = list.StateInformation.StatisticsNames.Zip(list.StateInformation.StatisticsValues).ToDictionary(s => s.First, s => double.Parse(s.Second, System.Globalization.CultureInfo.InvariantCulture));
            Assert.Equal(3, statistics["Data points"]);
            Assert.Equal(-0.516 / 0.5256, statistics["Slope"], 4);
        }

        [Fact]
        public async Task RemovingDataAndSwitchingApproachMakeTheStateAnew()
        {
            var list = await GapFillingAsync("p-Cresol", ToolboxPredictionApproach.ReadAcross, "Benzene", "Toluene", "Ethylbenzene", "Phenol");
            var session = list.ActiveGapFillingSession;
            list.StateEntryOption.PredictionOptions.neighbours = 2;
            var invalidated = 0;
            session.InvalidateStateEvent += (s, e) => invalidated++;

            // without phenol's value the nearest are benzene (5.3) and toluene (5.5)
            var phenol = Chemical("Phenol").Id;
            var phenolData = list.GfView.OfType<RENDALOR.Toolbox.CS.Declarations.GapFilling.Views.GfStateViewDataPoints>().Single()
                .DataSeries.SelectMany(s => s.Points).Where(p => p.ChemId == phenol).Select(p => p.CalcEntryId).ToList();
            var removed = await session.RemoveData(list, phenolData, null, new GFStateManualRemove());
            Assert.True(removed.Success);
            Assert.Equal(5.4, list.StateInformation.Prediction.Value, 6);

            await session.ChangeGapFillingApproach(list, ToolboxPredictionApproach.TrendAnalysis);
            Assert.Contains("Slope", list.StateInformation.StatisticsNames);
            Assert.Equal(2, invalidated);
        }

        [Fact]
        public async Task Q2IsCalculatedOnAskingAndAnUnknownDescriptorFails()
        {
            var list = await GapFillingAsync("o-Xylene", ToolboxPredictionApproach.TrendAnalysis, "Benzene", "Toluene", "Ethylbenzene", "Phenol");
            var session = list.ActiveGapFillingSession;
            Assert.DoesNotContain("Q2", list.StateInformation.StatisticsNames);

            await session.CalculateQ2(list);
            Assert.Contains("Q2", list.StateInformation.StatisticsNames);

            var result = await session.ChangeDescriptors(list, new[] { new GfDataSourceOptions(EnGfDataSourceType.Descriptor, "Boiling point", new GfDataOptions((RENDALOR.UoM.Interfaces.IUnitInfo)null)) });
            Assert.False(result.Success);
            Assert.Contains("Boiling point", result.ErrorMessage);
        }

        [Fact]
        public async Task AcceptingThePredictionPutsItIntoTheTargetsData()
        {
            var list = await GapFillingAsync("p-Cresol", ToolboxPredictionApproach.ReadAcross, "Benzene", "Phenol");
            var accepted = false;
            list.ActiveGapFillingSession.PredictionAccepted += (s, e) => accepted = true;

            var result = await list.ActiveGapFillingSession.AcceptPrediction(list);

            Assert.True(result.Success && accepted && list.StateInformation.HasAcceptedPrediction);
            Assert.Equal(list.StateInformation.Prediction, _server.AcceptedPrediction(Chemical("p-Cresol").Id, "fishLC50"));

            // the data matrix's row of the endpoint shows the prediction among the target's data
            var target = list.Chemical(list.IndexOfChem(list.TargetChemical.ChemRef));
            var row = list.FindResultProducer(FishLC50);
            Assert.Contains(row.GetResults(target).OfType<RENDALOR.Toolbox.CS.Declarations.Results.ToolboxDataPointResult>(),
                r => r.Data.Value == list.StateInformation.Prediction);
        }
    }
}
