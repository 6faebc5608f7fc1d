using System.Linq;
using System.Threading.Tasks;
using Toolbox.App.DataMatrix;
using Toolbox.General;
using Toolbox.General.Server;
using Xunit;

namespace Toolbox.Tests.App
{
    /// <summary>
    /// What the data matrix shows of a list, read through the program's client over the Toolbox server stand-in:
    /// the chemicals as columns, their CAS numbers and names and the endpoint tree as rows, the chemicals' data in the cells.
    /// </summary>
    public class DataMatrixModelTests
    {
        [Fact]
        public async Task Matrix_ShowsTheListsChemicalsAndTheEndpointTreeWithTheirData()
        {
            var client = TheProgram.Start();
            var document = await client.CreateNewDocumentAsync("Data matrix", StereoMode.IgnoreStereo);

            var model = new DataMatrixModel(await client.SearchByNameAsync(document, "anol", SearchNameOptions.Contains));

            // Only each chemical's first name is compared.
            Assert.Equal(new[] { "Ethanol", "Methanol", "1-Butanol", "1-Propanol", "1-Hexanol" }, model.Chemicals.Select(c => c.Names[0]));
            Assert.Equal(new[] { "Cas", "Name", "Ecotoxicological Information", "Aquatic Toxicity", "LC50", "Fish", "Physical Chemical Properties", "Water Solubility",
                "Human Health Hazards", "Genetic Toxicity", "Ames test", "Comment" }, model.Rows.Select(r => r.Producer.Caption));
            // Cas, Name and the tree's top node sit at depth 0, and each level below goes one
            // deeper, down to Fish at 3.
            Assert.Equal(new[] { 0, 0, 0, 1, 2, 3 }, model.Rows.Take(6).Select(r => r.Depth));
            Assert.Equal("Ethanol; Ethyl alcohol", model.Text(model.Rows[1].Producer, model.Chemicals[0]));
            // The Fish row joins the chemical's two values with "; ".
            Assert.Equal("1.42E+04 mg/L; 1.12E+04 mg/L", model.Text(model.Rows[5].Producer, model.Chemicals[0]));
            // The Water Solubility row holds nothing for ethanol, which shows as an empty text.
            Assert.Equal(string.Empty, model.Text(model.Rows[7].Producer, model.Chemicals[0]));
        }
    }
}
