/*
 * Drives the Input tab's operations end to end through the client that TheProgram.Start returns.
 * It covers searches by CAS, identifier and name, opening an inventory, defining a two-constituent
 * substance through the registered session API, opening the shipped example file, IUCLID simple
 * and advanced search graphs, and saving and reopening a document. Each test starts its own client
 * and a new document named "Input" with stereo ignored. Results are read through what the search
 * dialogs display (ChemicalDataProviderOnDemand) or through client.GetSmiles, and the expected
 * chemicals and counts follow the data available after the program's start.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using RENDALOR.Queries.Definitions.DataQuery;
using RENDALOR.StructureMap2;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.InputSearch;
using RENDALOR.UI.WPF.Controls.Common;
using RENDALOR.UI.WPF.Controls.MixtureEditor.Models;
using Toolbox.App;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.Remote;
using Toolbox.Controls.IUCLID.Search.Declarations;
using Toolbox.Controls.IUCLID.Search.Simple;
using Toolbox.General;
using Toolbox.General.ChemicalList;
using Toolbox.General.EndpointTree;
using Toolbox.General.EndpointTree.Endpoint;
using Toolbox.General.Server;
using Toolbox.General.Substance.Id;
using Toolbox.General.Substance.QA;
using Toolbox.Infrastructure;
using Toolbox.Modules.Input;
using Toolbox.Modules.Input.Dialogs.SearchDialogs;
using Xunit;

namespace Toolbox.Tests.Input
{
    /// <summary>
    /// The actions of the Input tab through the input module's own classes (what the search dialogs show of a chemical, the
    /// substance helper, the IUCLID search graphs) over the program's client and server stand-in.
    /// </summary>
    public class InputJobsTests
    {
        /// <summary>
        /// The tuple gives each test both the client and the document its lists are attached to.
        /// </summary>
        private static async Task<(IToolboxClient, IDocument)> Start()
        {
            var client = TheProgram.Start();
            return (client, await client.CreateNewDocumentAsync("Input", StereoMode.IgnoreStereo));
        }

        /// <summary>
        /// Gives what the search dialogs show of the chemical of the list.
        /// </summary>
        private static string Shown(IToolboxClient client, IChemicalList list, SubstanceIdType what, int index = 0) =>
            new ChemicalDataProviderOnDemand(list, client).GetDataOnDemand(list.Chemical(index), what);

        [Fact]
        public async Task SearchByCas_FindsAKnownNumberAndMakesNoListOfAnUnknownOne()
        {
            var (client, document) = await Start();

            // 64175 is ethanol's CAS as stored without dashes, while 64176 matches no chemical.
            var known = await client.SearchByCasAsync(document, 64175);
            var unknown = await client.SearchByCasAsync(document, 64176);

            // Only the successful search attaches a list to the document. The empty result is
            // orphaned, so it does not show up among the document's lists.
            Assert.Same(known, Assert.Single(document.ChildLists));
            // The dialogs show all names of a chemical joined by "; ".
            Assert.Equal("Ethanol; Ethyl alcohol", Shown(client, known, SubstanceIdType.Chemname));
            Assert.Empty(unknown);
            Assert.True(unknown.IsOrphan);
        }

        [Fact]
        public async Task SearchByIdentifier_FindsTheChemicalOfTheECNumber()
        {
            var (client, document) = await Start();

            // The EC number is given with dashes here, whereas the IUCLID simple search below
            // passes it without them.
            var list = await client.SearchByCustomIdAsync(document, new StringId("EC number", "200-578-6"));

            Assert.Single(list);
            // The CAS is shown with dashes, although searches take it as a number.
            Assert.Equal("64-17-5", Shown(client, list, SubstanceIdType.Cas));
        }

        [Fact]
        public async Task OpenSource_PutsTheInventorysChemicalsIntoAList()
        {
            var (client, document) = await Start();
            var inventory = client.Inventories.Single().Caption;

            var list = await client.OpenSourceAsync(document, inventory, SubstanceSourceType.Inventory, true, null);

            Assert.Equal(5, list.Count);
            // Every chemical opened from the inventory lists that inventory among its known
            // sources.
            Assert.All(Enumerable.Range(0, list.Count), i => Assert.Contains(inventory, Shown(client, list, SubstanceIdType.KnownSources, i)));
        }

        [Fact]
        public async Task DefineSubstance_FindsTheConstituentsOfTheComposition()
        {
            var (client, document) = await Start();
            var mixture = new Mixture { Name = "Solvent" };
            mixture.Constituents.Add(new MixtureComponent { Cas = 64175, TypicalValue = 60, TypicalUnit = "%" });
            mixture.Constituents.Add(new MixtureComponent { Smiles = "c1ccccc1", TypicalValue = 40, TypicalUnit = "%" });
            // The mixture names ethanol by CAS and benzene by SMILES, at 60 and 40 percent.
            var substance = InputSubstanceHelper.Create(mixture);

            // the calls of DefineSubstanceAsync, to the server the program registered
            var server = StructureMapContainer.Container.GetInstance<ISessionApi>();
            var validation = await server.ExecuteSessionMethodAsync<ValidateInputSubstanceQuantitiesAPIParameters, ValidateInputSubstanceQuantitiesAPIResult>(
                new ValidateInputSubstanceQuantitiesAPIParameters(document.Id, substance));
            var result = await server.ExecuteSessionMethodAsync<SessionInputSubstanceSearchParameter, SessionInputSubstanceSearchResult>(
                new SessionInputSubstanceSearchParameter(substance, document.Id, "Substance"));

            // The two shares add up to 100 percent, and the validation report is expected to be
            // empty.
            Assert.Empty(validation.Report);
            // Sorting by SMILES length ("CCO" has 3 characters, "c1ccccc1" has 8) makes the check
            // independent of the order the server returns them in.
            Assert.Equal(new[] { "CCO", "c1ccccc1" }, result.ChemicalList.Select(client.GetSmiles).OrderBy(s => s.Length));
        }

        [Fact]
        public async Task FromExamples_OpensTheListShippedWithTheProgram()
        {
            var (client, document) = await Start();
            // the program's setting (its App.config), relative to its folder as LoadExampleEndpointStudies takes it
            var setting = XDocument.Load(typeof(Bootstrapper).Assembly.Location + ".config").Descendants("add")
                .Single(a => (string)a.Attribute("key") == "ExampleFolder").Attribute("value").Value;
            // The example folder must hold exactly one file, or Single throws.
            var file = Directory.GetFiles(ToolboxDirectories.GetRelativeDir(setting, true)).Single();

            var result = await client.UIOpenFileAsyncAsync(document, file, CancellationToken.None, null, null, false);

            // All five chemicals of the example file are found, and none is reported as not found.
            Assert.Equal(5, result.OpenedList.Count);
            Assert.Empty(result.NotFound);
        }

        [Fact]
        public async Task IuclidSimpleSearch_FindsTheChemicalsOfTheECNumberOrOfTheStructure()
        {
            var (client, document) = await Start();
            // The local function runs a search graph against the "IUCLID" source and returns the
            // SMILES of the chemicals found.
            async Task<string[]> Found(SimpleSearchModel model) => (await client.QuerySearchAsync(document,
                IUCLIDSearchInit.CreateSimpleSearchGraph(model), null, "IUCLID", null)).Chemicals.Select(client.GetSmiles).ToArray();

            Assert.Equal(new[] { "CCO" }, await Found(new SimpleSearchModel(null) { SearchType = SimpleSearchType.EC, ECNumber = "2005786" }));
            // "OCC" is written differently from the stored "CCO" yet finds ethanol, so the
            // structure search compares structures and not text.
            Assert.Equal(new[] { "CCO" }, await Found(new SimpleSearchModel(null) { SearchType = SimpleSearchType.Structure, StructureQuery = "OCC" }));
            // As a fragment, the benzene ring matches several chemicals, so the test only requires
            // that the cresol is among them.
            Assert.Contains("Cc1ccc(O)cc1", await Found(new SimpleSearchModel(null) { SearchType = SimpleSearchType.Structure, StructureQuery = "c1ccccc1", IsFragment = true }));
        }

        [Fact]
        public async Task IuclidAdvancedSearch_FindsTheChemicalsHoldingTheFragmentWithData()
        {
            var (client, document) = await Start();
            // The query combines a benzene fragment with data under the "Human Health Hazards"
            // root and passes no source GUIDs.
            var search = IUCLIDSearchInit.CreateAdvancedSearchGraph(new SubstanceAndDataQuery
            {
                StruturalSearch = { Smiles = "c1ccccc1", IsFragment = true },
                DataSearch = new DataPointQuery { DataPath = { new EndpointPathTreeNode("Human Health Hazards") } }
            }, Array.Empty<Guid>());

            var result = await client.QuerySearchAsync(document, search, null, "IUCLID", null);

            Assert.Equal(new[] { "c1ccccc1", "Cc1ccccc1", "Oc1ccccc1" }, result.Chemicals.Select(client.GetSmiles));
            // The three chemicals come in this order, with three data points in all.
            Assert.Equal(3, result.DatCount);
        }

        [Fact]
        public async Task SaveAndOpen_KeepTheListsTargetEndpointAndTargetChemical()
        {
            var (client, document) = await Start();
            // A "Contains" search for "anol" is expected to put ethanol first, since found[0]
            // becomes the target chemical.
            var found = await client.SearchByNameAsync(document, "anol", SearchNameOptions.Contains);
            var list = await client.CreateSubListAsync("Target", ChemListType.WorkList, null, found, found, new[] { found[0] }, found[0]);
            var fish = (ITreeNodeEndpoint)client.StaticProducers.Find(new[] { "Ecotoxicological Information", "Aquatic Toxicity", "LC50", "Fish" });
            // The target endpoint is the Fish node under LC50, wrapped in the designation types
            // that SetTargetEndpointAsync takes.
            await client.SetTargetEndpointAsync(list, new DesignationOrderedWithRelevant(new DesignationOrdered(fish.RigidPath, fish.Description, fish.FlexPathNames), null), false);

            // After saving and reopening, the Target sublist is expected as the only child of the
            // only list of the document.
            var opened = (await client.OpenDocumentAsync(await client.SaveDocumentAsync(document), "Input")).Item1.ChildLists.Single().ChildLists.Single();

            // Assert.Same requires the reopened target endpoint to point to the very tree node
            // object and not to an equal copy.
            Assert.Same(fish, opened.TargetEndpoint.Producer);
            Assert.Equal("Ethanol", opened.TargetChemical.Names[0]);
        }
    }
}
