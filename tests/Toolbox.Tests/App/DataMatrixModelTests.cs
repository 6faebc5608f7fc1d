using System.Linq;
using System.Threading.Tasks;
using Toolbox.App.DataMatrix;
using Toolbox.Client;
using Toolbox.Client.Declarations;
using Toolbox.General;
using Toolbox.General.Server;
using Toolbox.Tests.General;
using Xunit;

namespace Toolbox.Tests.App
{
    /// <summary>
    /// What the data matrix shows of a list, read through the program's client over the Toolbox server stand-in:
    /// the chemicals as columns, the endpoint tree as rows, the chemicals' data in the cells.
    /// </summary>
    public class DataMatrixModelTests
    {
        private readonly ToolboxClient _client;

        public DataMatrixModelTests()
        {
            _ = TestUnits.Group;
            _client = new ToolboxClient(new ToolboxServer.ToolboxServer());
        }

        /// <summary>
        /// The alcohols of the store: Ethanol, Methanol, 1-Butanol, 1-Propanol, 1-Hexanol
        /// </summary>
        private async Task<DataMatrixModel> AlcoholsAsync()
        {
            var document = await _client.CreateNewDocumentAsync("Data matrix", StereoMode.IgnoreStereo);
            return new DataMatrixModel(await _client.SearchByNameAsync(document, "anol", SearchNameOptions.Contains));
        }

        private static string[] Captions(DataMatrixModel model) => model.Rows.Select(r => r.Producer.Caption).ToArray();

        [Fact]
        public async Task Matrix_ShowsTheListsChemicalsAndTheEndpointTreeWithTheirData()
        {
            var model = await AlcoholsAsync();

            Assert.Equal(new[] { "Ethanol", "Methanol", "1-Butanol", "1-Propanol", "1-Hexanol" }, model.Chemicals.Select(c => c.Names[0]));
            Assert.Equal(new[] { "Ecotoxicological Information", "Aquatic Toxicity", "LC50", "Fish", "Physical Chemical Properties", "Water Solubility",
                "Human Health Hazards", "Genetic Toxicity", "Ames test", "Comment" }, Captions(model));
            Assert.Equal(new[] { 0, 1, 2, 3 }, model.Rows.Take(4).Select(r => r.Depth));
            Assert.Equal("1.42E+04 mg/L; 1.12E+04 mg/L", model.Text(model.Rows[3].Producer, model.Chemicals[0]));
            Assert.Equal(string.Empty, model.Text(model.Rows[5].Producer, model.Chemicals[0]));
        }

        [Fact]
        public async Task CollapsedRows_HideTheirDescendants_UntilAPathIsOpened()
        {
            var model = await AlcoholsAsync();

            model.CollapseAll();
            Assert.Equal(new[] { "Ecotoxicological Information", "Physical Chemical Properties", "Human Health Hazards", "Comment" }, Captions(model));

            Assert.True(model.OpenPath("Human Health Hazards#Genetic Toxicity#Ames test"));
            Assert.Equal(new[] { "Ecotoxicological Information", "Physical Chemical Properties", "Human Health Hazards", "Genetic Toxicity", "Ames test", "Comment" },
                Captions(model));
            Assert.Equal("Ames test", model.GetSelectedCell().ResultProducer.Caption);
            Assert.False(model.OpenPath("Human Health Hazards#Skin sensitisation"));
        }

        [Fact]
        public async Task EmptyRowsAreHidden_AndLockedChemicalsComeFirst()
        {
            var model = await AlcoholsAsync();
            var hexanol = model.Chemicals[4];

            Assert.True(model.FilterEmptyRows());
            model.LockFromBeginning(hexanol);

            Assert.DoesNotContain("Comment", Captions(model));
            Assert.Equal(new[] { "1-Hexanol", "Ethanol", "Methanol", "1-Butanol", "1-Propanol" }, model.Chemicals.Select(c => c.Names[0]));
        }
    }
}
