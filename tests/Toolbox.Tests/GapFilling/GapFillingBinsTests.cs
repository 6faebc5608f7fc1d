using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Options;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Views;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using RENDALOR.UoM;
using RENDALOR.UoM.Interfaces;
using Toolbox.Client;
using Toolbox.Client.Declarations;
using Toolbox.General;
using Toolbox.General.ChemicalList;
using Toolbox.General.Predictions;
using Toolbox.UI.WPF.Controls.GapFilling.Charts;
using Toolbox.UI.WPF.Dialogs.GapFilling.Bins.Controller;
using Xunit;

namespace Toolbox.Tests.GapFilling
{
    /// <summary>
    /// Bins of a gap filling: defined by the bin controller, put on the state by the client's session over the stand-in,
    /// and the chemicals of a clicked bin of an endpoint-against-endpoint chart.
    /// </summary>
    public class GapFillingBinsTests
    {
        private static readonly string[] FishLC50 = { "Ecotoxicological Information", "Aquatic Toxicity", "LC50", "Fish" };
        private readonly ToolboxServer.ToolboxServer _server = new ToolboxServer.ToolboxServer();
        private readonly ToolboxClient _client;

        public GapFillingBinsTests()
        {
            _client = new ToolboxClient(_server);
        }

        private Guid Id(string name) => _server.Store.Chemicals.Single(c => c.Names[0] == name).Id;

        private async Task<IGapFillingStateList> GapFillingAsync()
        {
            var document = await _client.CreateNewDocumentAsync("Bins", StereoMode.IgnoreStereo);
            var category = await _client.CreateSubListAsync("Category", ChemListType.UserSelection, string.Empty, document, null,
                new[] { "Benzene", "Toluene", "Ethylbenzene", "Phenol" }.Select(n => new ChemicalRef(Id(n))));
            return await _client.CreateGapFillingListAsync(category, new ChemicalRef(Id("p-Cresol")), FishLC50, "log Kow", ToolboxPredictionApproach.ReadAcross);
        }

        [Fact]
        public void DefineBins_SplitsEachRangeIntoBinsOfEqualWidth()
        {
            var controller = new GapFillingBinController();

            var bins = controller.DefineBins(new DescriptorRange("log Kow", NoUnit.UnknownDataType, 1.0, 4.0), null);

            var family = bins.XBinnedDescriptor.UnitResult.BinnedFamily;
            Assert.Null(bins.YBinnedDescriptor);
            Assert.Equal(new[] { "[1; 2)", "[2; 3)", "[3; 4]" }, family.Units.Select(u => u.Unit));
            Assert.Equal("[2; 3)", family.Transform(2.0, NoUnit.UnknownDataType).Unit);
            Assert.Equal("[3; 4]", family.Transform(4.0, NoUnit.UnknownDataType).Unit);
            Assert.Null(family.Transform(4.5, NoUnit.UnknownDataType));
            Assert.Null(controller.DefineBins(new DescriptorRange("log Kow", null, 2.0, 2.0), null));
        }

        [Fact]
        public async Task CreateBins_PutsTheStatesDescriptorValuesIntoTheirBins()
        {
            var list = await GapFillingAsync();
            var x = list.StateInformation.AnalogueChemicalsVariability.RawXData["log Kow"];
            var bins = new GapFillingBinController().DefineBins(new DescriptorRange("log Kow", NoUnit.UnknownDataType, x.Item1.Value, x.Item2.Value), null);
            var group = FamilyGroup.Default.NewGroup(f => false);
            group.SetTransformations(new[] { bins.XBinnedDescriptor.UnitResult.Transformation }, overwrite: false, addUsage: true);

            var result = await list.ActiveGapFillingSession.CreateBins(list,
                new GfBinnedDataSourceOptions(list.StateEntryOption.XDescriptors[0].Item1, group, bins.XBinnedDescriptor.UnitResult.BinnedFamily), null);

            // log Kow 1.46 (phenol) .. 3.15 (ethylbenzene): three bins of 0.5633; benzene (2.13) and toluene (2.73) fall in the 2nd and 3rd
            Assert.True(result.Success);
            var view = list.GfView.OfType<GfStateViewDataPoints>().Single();
            var bin = view.DataSeries.SelectMany(s => s.Points).ToDictionary(p => p.ChemId, p => p.X);
            Assert.Equal(new double?[] { 0, 1, 2, 2 }, new[] { "Phenol", "Benzene", "Toluene", "Ethylbenzene" }.Select(n => bin[Id(n)]));
            Assert.Equal(3, view.XAxis.ValueLines.Count);
            Assert.True(list.StateEntryOption.IsBinState());
        }

        [Fact]
        public async Task TheClickedBin_IsTheChemicalsOfItsColumn()
        {
            var list = await GapFillingAsync();
            GfStateViewDataPoint Point(string name, int category, int aux) => new GfStateViewDataPoint { ChemId = Id(name), X = category, Y = aux };
            var chartState = new GfStateViewDataPoints
            {
                ViewType = EnGfStateViewTypes.FreeList,
                XAxis = new GfStateViewAxis { Variable = "Ames test", ValueLines = new List<string> { "Negative", "Positive" } },
                YAxis = new GfStateViewAxis { Variable = "Water solubility", ValueLines = new List<string> { "Low", "High" } },
                DataSeries =
                {
                    new GfStateViewDataPointsSerie
                    {
                        ChemListType = EnGfStateViewChemListType.List,
                        Points = { Point("Benzene", 0, 0), Point("Toluene", 0, 1), Point("Phenol", 1, 0), Point("Ethylbenzene", 0, 1) }
                    }
                }
            };

            var chart = new AbstractChartView("Ames against solubility", chartState, list, EnGfStateViewTypes.FreeList, ToolboxPredictionApproach.ReadAcross);

            Assert.Equal(new[] { Id("Toluene"), Id("Ethylbenzene") }, ChartBins.ChemicalsOf(chart.ChartDescriptor, 0, "High"));
            Assert.Equal(new[] { Id("Phenol") }, ChartBins.ChemicalsOf(chart.ChartDescriptor, 1, "Low"));
            Assert.Empty(ChartBins.ChemicalsOf(chart.ChartDescriptor, 1, "High"));
        }
    }
}
