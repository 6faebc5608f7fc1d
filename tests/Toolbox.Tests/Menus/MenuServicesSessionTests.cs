using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Toolbox.App.Services;
using Toolbox.Client;
using Toolbox.Client.Declarations;
using Toolbox.General;
using Toolbox.General.Server;
using Toolbox.Tests.General;
using Xunit;

namespace Toolbox.Tests.Menus
{
    /// <summary>
    /// The session calls of the shell's services behind the context menus (explanations, adverse outcome pathways, options
    /// and descriptions of toolbox objects), made as the services make them, through the program's client over the server stand-in.
    /// </summary>
    public class MenuServicesSessionTests
    {
        private static readonly string[] FishRow = { "Ecotoxicological Information", "Aquatic Toxicity", "LC50", "Fish" };
        private static readonly string[] SolubilityRow = { "Physical Chemical Properties", "Water Solubility" };

        private readonly ToolboxClient _client;

        public MenuServicesSessionTests()
        {
            _ = TestUnits.Group;
            _client = new ToolboxClient(new ToolboxServer.ToolboxServer());
        }

        private async Task<IChemical> EthanolAsync()
        {
            var document = await _client.CreateNewDocumentAsync("Services", StereoMode.IgnoreStereo);
            return (await _client.SearchByNameAsync(document, "Ethanol", SearchNameOptions.ExactMatch)).Chemical(0);
        }

        private IResultProducer Row(params string[] path) => _client.StaticProducers.Find(path);

        [Fact]
        public async Task Explain_GivesTheCellsMeasuredValuesWithTheirSource()
        {
            var ethanol = await EthanolAsync();

            var result = await _client.ExplainResultAsync(ToolboxExplainerService.DataExplainer, null, ethanol, null, Row(FishRow), "Fish LC50");

            Assert.Equal(new[]
            {
                "Ethanol (CAS 64175, CCO)",
                "Ecotoxicological Information / Aquatic Toxicity / LC50 / Fish: 14200 mg/L, measured, from Toolbox demo database",
                "Ecotoxicological Information / Aquatic Toxicity / LC50 / Fish: 11200 mg/L, measured, from Toolbox demo database"
            }, result.Explanation);
        }

        [Fact]
        public async Task Explain_FailsWithoutDataInTheRowOrWithoutAChemical()
        {
            var ethanol = await EthanolAsync();
            var noData = await _client.ExplainResultAsync(ToolboxExplainerService.DataExplainer, null, ethanol, null, Row(SolubilityRow), "Water solubility");

            Assert.Equal("Ethanol has no data in the row Physical Chemical Properties / Water Solubility.", noData.ErrorMessage);
        }

        [Fact]
        public void AOPs_AreThoseLeadingToAnEndpointAtOrBelowTheRow()
        {
            Assert.Equal(new[] { "Narcosis leading to acute fish mortality" }, _client.GetEndpointAOPs(Row("Ecotoxicological Information", "Aquatic Toxicity")).Select(a => a.Name));
            Assert.Empty(_client.GetEndpointAOPs(Row(SolubilityRow)));
        }

        [Fact]
        public async Task Options_AreKeptForTheSession_AndOnlyThoseTheObjectHas()
        {
            var simulator = _client.Metabolisms.Single(m => m.HasOptions);

            var set = await _client.SetToolboxObjectOptionsAsync(simulator, new Dictionary<string, string> { ["Maximum number of metabolites"] = "10" });
            var unknown = await _client.SetToolboxObjectOptionsAsync(simulator, new Dictionary<string, string> { ["Temperature"] = "37" });
            var options = await _client.GetToolboxObjectOptionsAsync(simulator);
            var none = await _client.GetToolboxObjectOptionsAsync(_client.Profilers.First());

            Assert.True(set.Success);
            Assert.False(unknown.Success);
            Assert.Equal("10", options.Options["Maximum number of metabolites"]);
            Assert.False(none.Success);
        }

        [Fact]
        public void ToolboxObjects_CarryWhatTheSessionSaysAboutThem()
        {
            var profiler = _client.Profilers.Single(p => p.Caption == "Organic functional groups");

            Assert.Equal("Finds the organic functional groups in a chemical's structure.", profiler.ObjectAbout.Description);
            Assert.Null(_client.Profilers.Single(p => p.Caption == "Protein binding alerts").ObjectAbout);
        }
    }
}
