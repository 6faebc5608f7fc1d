using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RENDALOR.Queries.Definitions.DataQuery;
using RENDALOR.SearchQuery.IUCLID;
using RENDALOR.SearchQuery.IUCLID.Identifiers;
using RENDALOR.SearchTree;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.ChemList;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.InputSearch;
using RENDALOR.UI.WPF.Controls.MixtureEditor.Models;
using Toolbox.Client;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.DataStructures;
using Toolbox.General;
using Toolbox.General.EndpointTree;
using Toolbox.General.IUCLID;
using Toolbox.General.Metadata;
using Toolbox.General.Server;
using Toolbox.General.Substance.Id;
using Toolbox.General.Substance.QA;
using Toolbox.Modules.Input;
using Xunit;

namespace Toolbox.Tests.Input
{
    /// <summary>
    /// The jobs of the Input tab, through the client members the controller calls, over the server stand-in
    /// </summary>
    public class InputJobsTests
    {
        private readonly ToolboxServer.ToolboxServer _server = new ToolboxServer.ToolboxServer();
        private readonly ToolboxClient _client;

        public InputJobsTests()
        {
            _client = new ToolboxClient(_server);
        }

        private Task<IDocument> NewDocument() => _client.CreateNewDocumentAsync("Input", StereoMode.IgnoreStereo);

        [Fact]
        public async Task SearchByCas_PutsTheChemicalFoundIntoANewList()
        {
            var document = await NewDocument();

            var list = await _client.SearchByCasAsync(document, 64175);

            Assert.Same(document, list.Parent);
            Assert.Equal("Ethanol", _client.GetSmiles(list.Single()) == "CCO" ? "Ethanol" : null);
        }

        [Fact]
        public async Task SearchByCas_AnUnknownOrMistypedNumberMakesNoList()
        {
            var document = await NewDocument();

            var list = await _client.SearchByCasAsync(document, 64176);

            Assert.Empty(list);
            Assert.True(list.IsOrphan);
            Assert.Empty(document.ChildLists);
        }

        [Theory]
        [InlineData("EC number", "200-578-6")]
        [InlineData("Substance", "IUC5-0c5e3a1f-ethanol")]
        public async Task SearchByIdentifier_FindsTheChemicalByAChemicalIdOrAnIUCLIDId(string idName, string value)
        {
            var document = await NewDocument();
            IdRecord id = idName == "EC number" ? new StringId(idName, value) : new AdditionalUCLIDId(IUCLIDIdType.Substance, value);

            var list = await _client.SearchByCustomIdAsync(document, id);

            Assert.Equal("CCO", _client.GetSmiles(list.Single()));
        }

        [Fact]
        public async Task SearchResult_OnlyTheChemicalsChosenStayInTheDocument()
        {
            var document = await NewDocument();
            var found = await _client.SearchByNameAsync(document, "alcohol", SearchNameOptions.Contains);

            var list = await _client.AddSearchResultAsync(document, new UISearchResult("Chosen", found, new() { 0 }));

            Assert.Equal("Chosen", Assert.Single(document.ChildLists).Caption);
            Assert.Equal(found.First(), list.Single());
        }

        [Fact]
        public async Task DefineSubstance_FindsTheConstituentsOfTheComposition()
        {
            var document = await NewDocument();
            var mixture = new Mixture { Name = "Solvent" };
            mixture.Constituents.Add(new MixtureComponent { Cas = 64175, TypicalValue = 60, TypicalUnit = "%" });
            mixture.Constituents.Add(new MixtureComponent { Smiles = "c1ccccc1", TypicalValue = 40, TypicalUnit = "%" });
            var substance = InputSubstanceHelper.Create(mixture);

            var validation = _server.ExecuteSessionMethod<ValidateInputSubstanceQuantitiesAPIParameters, ValidateInputSubstanceQuantitiesAPIResult>(
                new ValidateInputSubstanceQuantitiesAPIParameters(document.Id, substance));
            var result = _server.ExecuteSessionMethod<SessionInputSubstanceSearchParameter, SessionInputSubstanceSearchResult>(
                new SessionInputSubstanceSearchParameter(substance, document.Id, "Substance"));

            Assert.Empty(validation.Report);
            Assert.Equal(new[] { "CCO", "c1ccccc1" }, result.ChemicalList.Select(_client.GetSmiles).OrderBy(s => s.Length));
        }

        [Fact]
        public async Task DefineSubstance_PercentagesAboveAHundredAreReported()
        {
            var document = await NewDocument();
            var mixture = new Mixture();
            mixture.Constituents.Add(new MixtureComponent { Cas = 64175, TypicalValue = 80, TypicalUnit = "%" });
            mixture.Constituents.Add(new MixtureComponent { Cas = 71432, TypicalValue = 40, TypicalUnit = "%" });

            var validation = _server.ExecuteSessionMethod<ValidateInputSubstanceQuantitiesAPIParameters, ValidateInputSubstanceQuantitiesAPIResult>(
                new ValidateInputSubstanceQuantitiesAPIParameters(document.Id, InputSubstanceHelper.Create(mixture)));

            Assert.Contains("120", validation.Report);
        }

        [Theory]
        [InlineData(SubstanceSourceType.Database, 13)]
        [InlineData(SubstanceSourceType.Inventory, 5)]
        [InlineData(SubstanceSourceType.MetaboliteDatabase, 3)]
        public async Task OpenSource_PutsTheSourcesChemicalsIntoAList(SubstanceSourceType type, int count)
        {
            var document = await NewDocument();
            var name = type switch
            {
                SubstanceSourceType.Database => _server.Store.Database,
                SubstanceSourceType.Inventory => _server.Store.Inventory,
                _ => _server.Store.MetaboliteDatabase
            };

            var list = await _client.OpenSourceAsync(document, name, type, true, null);

            Assert.Equal(count, list.Count);
            Assert.Equal(name, list.Caption);
        }

        [Fact]
        public async Task SelectFromFile_ReadsCasNumbersNamesAndSmiles()
        {
            var document = await NewDocument();
            var file = Path.GetTempFileName();
            File.WriteAllLines(file, new[] { "50-00-0", "Toluene\tsolvent", "CCCO", "unknown stuff" });

            var result = await _client.UIOpenFileAsyncAsync(document, file, CancellationToken.None, null, null, false);

            Assert.Equal(new[] { "C=O", "Cc1ccccc1", "CCCO" }, result.OpenedList.Select(_client.GetSmiles));
            Assert.Equal("unknown stuff", Assert.Single(result.NotFound));
        }

        [Fact]
        public async Task QuerySearch_FindsTheChemicalsWithTheFragmentAndData()
        {
            var document = await NewDocument();
            var structure = new SearchQueryIUCLID(new SearchSubstance(true)
            {
                SubstanceIdentifiers = new StructuralIdentifiers { Identifiers = { new SmilesIdentifier { Smiles = "c1ccccc1", IsSubfragmentSearch = true } } }
            });
            var data = new DataPointQuery { DataPath = { new EndpointPathTreeNode("Human Health Hazards") } };
            var search = new SearchGraph();
            search.ConstructScheme(new QueryNode(structure), new QueryNode(data));

            var result = await _client.QuerySearchAsync(document, search, null, "Aromatics tested", null);

            Assert.Equal(new[] { "c1ccccc1", "Cc1ccccc1", "Oc1ccccc1" }, result.Chemicals.Select(_client.GetSmiles));
            Assert.Equal(3, result.DatCount);
        }

        [Fact]
        public async Task TargetEndpoint_IsSetToTheRowOfTheEndpointTree()
        {
            var document = await NewDocument();
            var list = await _client.SearchByCasAsync(document, 64175);
            var path = new[] { "Ecotoxicological Information", "Aquatic Toxicity", "LC50", "Fish" };

            await _client.SetTargetEndpointAsync(list, new DesignationOrderedWithRelevant(new DesignationOrdered(path, new Description(), Array.Empty<string>()), null), false);

            Assert.Equal(path, list.TargetEndpoint.Producer.FullPath);
            await Assert.ThrowsAsync<InvalidOperationException>(() => _client.SetTargetEndpointAsync(list,
                new DesignationOrderedWithRelevant(new DesignationOrdered(new[] { "Nowhere" }, new Description(), Array.Empty<string>()), null), false));
        }

        [Fact]
        public async Task UndoAndRedo_StepTheDocumentBackAndForth()
        {
            var document = await NewDocument();
            await _client.SearchByCasAsync(document, 64175);
            await _client.SearchByCasAsync(document, 71432);

            await _client.UnDoAsync(document);
            var afterUndo = document.ChildLists.Select(l => l.Caption).ToList();
            await _client.ReDoAsync(document);

            Assert.Equal(new[] { "CAS 64-17-5" }, afterUndo);
            Assert.Equal(new[] { "CAS 64-17-5", "CAS 71-43-2" }, document.ChildLists.Select(l => l.Caption));
            Assert.False(_client.CanReDo(document));
        }

        [Fact]
        public async Task SavedDocument_OpensAgainWithItsLists()
        {
            var document = await NewDocument();
            var parent = await _client.SearchByNameAsync(document, "alcohol", SearchNameOptions.Contains);
            await _client.CreateSubListAsync("Propanol", Toolbox.General.ChemicalList.ChemListType.UserSelection, null, parent, parent, parent.Take(1));
            Assert.Equal(DocumentAppliedActions.Modified, document.AppliedActions);

            using var file = await _client.SaveDocumentAsync(document);
            var opened = await _client.OpenDocumentAsync(file, "Input.tb4");

            var lists = ((Document)opened.Item1).AllLists.Skip(1).ToList();
            Assert.Equal(new[] { parent.Caption, "Propanol" }, lists.Select(l => l.Caption));
            Assert.Equal(parent.ToList(), lists[0].ToList());
            Assert.Same(lists[0], lists[1].Parent);
            Assert.Empty(opened.Item2);
            Assert.Equal(DocumentAppliedActions.None, opened.Item1.AppliedActions);
        }

        [Fact]
        public async Task MultiplicationByMetabolism_PutsEachChemicalsMetabolitesIntoAChildList()
        {
            _ = Toolbox.Tests.General.TestUnits.Group;
            var document = await NewDocument();
            var alcohols = await _client.SearchByNameAsync(document, "ethanol", SearchNameOptions.ExactMatch);
            var simulator = _client.Metabolisms.First();

            var result = await _client.ExecuteSessionActionAsync<MultiplyStructureToListAPIParameters, MultiplyStructureToListAPIResult>("Metabolism", document, alcohols,
                new MultiplyStructureToListAPIParameters(document.Id, alcohols.Id, new ListMultiplicationOptions(MultiplicationType.Metabolism, simulator.Guid)));

            var parent = document.FindListById(result.ResultListId);
            Assert.Same(alcohols, parent.Parent);
            Assert.Equal(result.ChildListsIds, parent.ChildLists.Select(l => l.Id));
            Assert.Contains("CC=O", parent.ChildLists[0].Select(parent.Smiles));
        }
    }
}
