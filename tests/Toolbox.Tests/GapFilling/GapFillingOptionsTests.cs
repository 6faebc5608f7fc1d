using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Views;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using Toolbox.Client;
using Toolbox.Client.Declarations;
using Toolbox.General;
using Toolbox.General.ChemicalList;
using Toolbox.General.Predictions;
using Toolbox.Infrastructure.Generic;
using Toolbox.UI.WP.GapFilling.Common;
using Toolbox.UI.WPF.Controls.GapFilling;
using Toolbox.UI.WPF.Controls.GapFilling.Models;
using Toolbox.UI.WPF.Controls.GapFilling.ViewModels;
using Toolbox.UI.WPF.Controls.GapFilling.ViewModels.Options;
using Xunit;

namespace Toolbox.Tests.GapFilling
{
    /// <summary>
    /// The options of a gap filling session (009's loader and view model) over the client's session and the server stand-in.
    /// </summary>
    public class GapFillingOptionsTests
    {
        private static readonly string[] FishLC50 = { "Ecotoxicological Information", "Aquatic Toxicity", "LC50", "Fish" };
        private readonly ToolboxServer.ToolboxServer _server = new ToolboxServer.ToolboxServer();
        private readonly ToolboxClient _client;
        private readonly GapFillingSessionControlViewModel _viewModel = new GapFillingSessionControlViewModel();
        private readonly OptionsModulesLoader _loader = new OptionsModulesLoader();

        public GapFillingOptionsTests()
        {
            _client = new ToolboxClient(_server);
            _viewModel.OptionsModuleLoader = _loader;
            _loader.ViewModel = _viewModel;
            _loader.Initialize(null);
        }

        private async Task<IGapFillingStateList> ShowSessionAsync(ToolboxPredictionApproach approach)
        {
            ChemicalRef Chemical(string name) => new ChemicalRef(_server.Store.Chemicals.Single(c => c.Names[0] == name).Id);
            var document = await _client.CreateNewDocumentAsync("Gap filling", StereoMode.IgnoreStereo);
            var category = await _client.CreateSubListAsync("Category", ChemListType.UserSelection, string.Empty, document, null,
                new[] { "Benzene", "Toluene", "Ethylbenzene", "Phenol" }.Select(Chemical));
            var list = await _client.CreateGapFillingListAsync(category, Chemical("p-Cresol"), FishLC50, "log Kow", approach);
            // the list the control shows (Initialize sets it along with the views, which need WPF)
            typeof(GapFillingSessionControlViewModel).GetProperty(nameof(GapFillingSessionControlViewModel.ChemicalList)).SetValue(_viewModel, list);
            return list;
        }

        private static async Task WaitUntil(Func<bool> done)
        {
            for (var i = 0; i < 100 && !done(); i++)
                await Task.Delay(50);
        }

        private static string[] Names(OptionNode node) => node.Children.Select(c => c.Name).ToArray();

        [Fact]
        public void EachApproachHasItsOptionTree_AndBuildingItTwiceAddsNothing()
        {
            var readAcross = _loader.GetReadAcrossNodes().ToList();
            Assert.Equal(new[] { _loader.TrendAnalysis.Name }, Names(_loader.GapFillingApproach));
            Assert.Equal(new[] { _loader.ShowDomain, _loader.SaveModel, _loader.SaveDomainAsCategory }.Select(n => n.Name), Names(_loader.ModelQSAR));
            Assert.Contains(_loader.ModelQSAR, readAcross);

            var trend = _loader.GetTrendNodes().ToList();
            Assert.Equal(new[] { _loader.ReadAcross.Name }, Names(_loader.GapFillingApproach));
            Assert.Contains(_loader.CalculateQ2, _loader.ModelQSAR.Children);
            Assert.Equal(8, trend.Count);

            var qsar = _loader.GetQSARNodes().ToList();
            Assert.DoesNotContain(_loader.GapFillingApproach, qsar);
            Assert.Contains(_loader.BuildModel, _loader.ModelQSAR.Children);
            Assert.Contains(_loader.UseRecalcEquation, _loader.CalculationOptions.Children);

            var once = _loader.GetTrendNodes().SelectMany(n => n.Children).Count();
            var twice = _loader.GetTrendNodes().SelectMany(n => n.Children).ToList();
            Assert.Equal(once, twice.Count);
            Assert.Equal(twice.Count, twice.Distinct().Count());
            Assert.All(_loader.GetReadAcrossNodes().SelectMany(n => n.Children), Assert.NotNull);
        }

        [Fact]
        public async Task TheTrendOption_SwitchesTheSessionsApproach()
        {
            var list = await ShowSessionAsync(ToolboxPredictionApproach.ReadAcross);
            var node = _loader.GetReadAcrossNodes().Single(n => n == _loader.GapFillingApproach).Children.Single();

            node.CommandAction.Execute(null);
            await WaitUntil(() => list.StateInformation.StatisticsNames.Contains("Slope"));

            Assert.Equal(ToolboxPredictionApproach.TrendAnalysis, list.StateEntryOption.PredictionOptions.approach);
            Assert.Contains("Slope", list.StateInformation.StatisticsNames);
        }

        [Fact]
        public async Task RemovingADescriptor_KeepsTheOthers()
        {
            var list = await ShowSessionAsync(ToolboxPredictionApproach.TrendAnalysis);
            var logKow = new Descriptor { Name = "log Kow" };
            var solubility = new Descriptor { Name = "Physical Chemical Properties#Water Solubility" };
            _viewModel.ActiveDescriptors = new ObservableCollection<Descriptor> { logKow, solubility };

            await _loader.ExecuteRemoveDescriptors(new[] { solubility });

            Assert.Equal(new[] { "log Kow" }, list.StateEntryOption.XDescriptors.Select(d => d.Item1.Name));
            Assert.True(list.StateInformation.HasPrediction);
        }

        [Fact]
        public void TheViewTypes_LineUpWithThePanels()
        {
            foreach (var panel in Enum.GetValues<GapFillingViewType>())
            {
                var type = Enum.Parse<EnGfStateViewTypes>(panel.ToString());
                Assert.Equal(type, ConfigurationConstants.ReverseSettings[ConfigurationConstants.StatesSettings[type]]);
            }

            // the names the controls use for one view stand for that view
            Assert.Equal(EnGfStateViewTypes.Prediction, EnGfStateViewTypes.HistogrammOverView);
            Assert.Equal(EnGfStateViewTypes.Descriptors, EnGfStateViewTypes.SpiderPlotDiagramm);
            Assert.Equal(EnGfStateViewTypes.Intercorrelation, EnGfStateViewTypes.SingleDescriptorVsDataInterception);
            Assert.Equal(EnGfStateViewTypes.CumulFreq, EnGfStateViewTypes.CumulativeFreqView);
        }

        [Fact]
        public void TheDetails_ShowTheFirstStructure_AndTellItsPoints()
        {
            int[] shown = null;
            var details = new DetailsViewModel(ids => shown = ids.ToArray());

            details.Structures.Add(new DataPointStructure { Name = "Benzene", PointIds = new() { 7000, 7001 } });
            details.Structures.Add(new DataPointStructure { Name = "Toluene", PointIds = new() { 8000 } });

            Assert.Equal("Benzene", details.ActiveStructure.Name);
            Assert.Equal(new[] { 7000, 7001 }, shown);
        }
    }
}
