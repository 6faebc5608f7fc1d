/*
 * Drives each group of members of the server API facade from end to end. Each test builds a new
 * ClientServerFixture, looks up the store's chemicals by CAS number through the facade, and checks
 * the values that come back. Chemicals are compared as their SMILES, which Smiles sorts and joins,
 * so the order of results does not matter. The two async tests call the client directly, because
 * the explainer and the gap filling's category comparison ask it and not the facade. Endpoint
 * positions are written as one '#'-separated string. The fixture's Path splits that string, and
 * RigidPath takes it whole.
 */
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using ClientServer;
using ClientServer.Server;
using RENDALOR.SearchQuery.IUCLID;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using Toolbox.Docking.Api.Objects;
using Toolbox.General;
using Toolbox.General.Chemical;
using Toolbox.General.EndpointTree;
using Toolbox.General.IUCLID;
using Toolbox.General.Metadata;
using Toolbox.General.Relevancy;
using Toolbox.General.Server;
using Toolbox.General.Substance.QA;
using Toolbox.General.System;
using Xunit;

namespace Toolbox.Tests.ClientServer
{
    /// <summary>
    /// Each group of members of the server API facade, through the client to the server stand-in and back.
    /// </summary>
    public class ClientServerTests
    {
        /// <summary>
        /// Path splits this into four levels, with Fish as the leaf endpoint.
        /// </summary>
        private const string Fish = "Ecotoxicological Information#Aquatic Toxicity#LC50#Fish";
        private readonly ClientServerFixture _fixture = new ClientServerFixture();
        private readonly ToolboxClientServer _toolbox;

        public ClientServerTests()
        {
            _toolbox = _fixture.Toolbox;
        }

        /// <summary>
        /// Each chemical is turned into its SMILES by the facade, then sorted and joined with
        /// spaces. Methanol and ethanol, for example, give "CCO CO".
        /// </summary>
        private string Smiles(System.Collections.Generic.IEnumerable<IChem> chemicals) =>
            string.Join(" ", chemicals.Select(_toolbox.GetSmiles).OrderBy(s => s));

        [Fact]
        public void Searches_FindTheStoresChemicalsByEachIdentifier()
        {
            // CAS and EC numbers are passed as plain integers, without hyphens. For example, 50000
            // stands for 50-00-0, as the SMI export below shows.
            Assert.Equal("C=O", Smiles(_toolbox.SearchByCas(_fixture.Condition, 50000, null)));
            Assert.Equal("CCO", Smiles(_toolbox.SearchByEcNumber(_fixture.Condition, 2005786, null)));
            // Both the CAS number and the structure must match. "OCC" is ethanol written another
            // way and comes back as "CCO".
            Assert.Equal("CCO", Smiles(_toolbox.SearchByCasSmiles(_fixture.Condition, 64175, "OCC", null)));
            // Contains matches every name that holds "alcohol", giving five chemicals.
            Assert.Equal("CCCCCCO CCCCO CCCO CCO CO", Smiles(_toolbox.SearchByName(_fixture.Condition, "alcohol", null, SearchNameOptions.Contains)));

            // The result object also enumerates as chemicals, so Smiles takes it directly.
            var bySmiles = _toolbox.SearchBySmiles(_fixture.Condition, "OCC", null);
            Assert.True(bySmiles.Result);
            Assert.Equal("CCO", Smiles(bySmiles));
            // As a SMARTS pattern, the phenol fragment also matches p-cresol. That gives two
            // chemicals and a message with their count.
            var phenols = _toolbox.SearchBySmarts(_fixture.Condition, "Oc1ccccc1", null);
            Assert.Equal("Cc1ccc(O)cc1 Oc1ccccc1", Smiles(phenols));
            Assert.Equal("SMARTS Oc1ccccc1: 2 chemical(s) found.", phenols.Message);

            // Without Sources, the IUCLID searches cover every source.
            var iuclid = new IUCLIDSearchParams();
            Assert.Equal("c1ccccc1", Smiles(_toolbox.IUCLIDSearchCas(iuclid, 71432)));
            // Thirteen matches the count of the database source's chemicals in the next test.
            Assert.Equal(13, _toolbox.IUCLIDSearchSubstanceType(iuclid, SearchSubstanceType.Mono).Count());
            // Four chemicals match toluene's SMILES over all sources. Restricting Sources to the
            // inventory in the next test leaves only one.
            Assert.Equal(4, _toolbox.IUCLIDSearchSmiles(iuclid, "Cc1ccccc1", true).Count());
        }

        [Fact]
        public void Sources_GiveTheirOwnChemicals_ToTheSearchesThatNameThem()
        {
            // The indexes below rely on this order: database first, inventory second.
            var sources = _toolbox.GetSources().ToList();
            Assert.Equal(new[] { SubstanceSourceType.Database, SubstanceSourceType.Inventory }, sources.Select(s => s.SourceType));
            Assert.Equal(13, _toolbox.GetSourceIds(_fixture.Condition, sources[0]).Count());
            // The inventory holds five chemicals, against thirteen in the database.
            Assert.Equal("C=O c1ccccc1 CC(C)=O Cc1ccccc1 CCO", Smiles(_toolbox.GetSourceIds(_fixture.Condition, sources[1])));
            // Only the database is relevant to the fish position.
            Assert.Equal(sources[0], _toolbox.GetRelevantDatabases(new RigidPath(Fish), null).Single());

            // Searches are restricted by source name, not by the source object.
            var inventory = new[] { sources[1].Name };
            var groups = _toolbox.GetProfilers(false).Single(p => ((ToolboxObjectInfo)p).Caption == "Organic functional groups");
            // Grouping methanol gives five alcohols over all sources (see the profiling test), but
            // only ethanol inside the inventory.
            Assert.Equal("CCO", Smiles(_toolbox.Group(_fixture.Chem(67561), groups.Guid, inventory, _fixture.Token, null)));
            Assert.Equal("Cc1ccccc1", Smiles(_toolbox.IUCLIDSearchSmiles(new IUCLIDSearchParams { Sources = inventory.ToList() }, "Cc1ccccc1", true)));
        }

        [Fact]
        public void Identity_OfAStoreChemicalAndOfOneMadeFromASmiles()
        {
            // A chemical made from a SMILES gets the same Id as the stored chemical of that
            // structure. That Id leads back to CAS 64175.
            var ethanol = _toolbox.CreateChem("OCC", null, out string problem);
            Assert.Null(problem);
            Assert.Equal(_fixture.Chem(64175).Id, ethanol.Id);
            Assert.Equal(64175, _toolbox.GetCas(_toolbox.GetChemicalById(ethanol.Id)));
            Assert.Equal(new[] { "Ethanol", "Ethyl alcohol" }, _toolbox.GetNames(ethanol, null));
            // Ethanol has both a CAS number and names, so the CAS-to-SMILES relation is High.
            Assert.Equal(CasSmiRelation.High, _toolbox.GetCasSmiRelation(ethanol, null));

            // This SMILES has two dot-separated components, so it is multi-constituent. It has no
            // CAS link and no names, and its SMILES comes back unchanged.
            var salt = _toolbox.CreateChem("CC(=O)[O-].[Na+]", null, out problem);
            Assert.Equal("CC(=O)[O-].[Na+]", _toolbox.GetSmiles(salt));
            Assert.Equal(SubstanceType.MultiConstituent, _toolbox.GetSubstanceType(salt, null));
            Assert.Equal(CasSmiRelation.None, _toolbox.GetCasSmiRelation(salt, null));
            Assert.Empty(_toolbox.GetNames(salt, null));
        }

        [Fact]
        public void UnitsAndMetadata_OfTheEndpointTree()
        {
            // The tree is a list of paths, each a sequence of level names.
            Assert.Contains(_toolbox.GetEndpointTree(), p => p.SequenceEqual(ClientServerFixture.Path(Fish)));
            // Asking at the top category still returns the leaf endpoint Fish, which lies three
            // levels below it.
            Assert.Equal(new[] { "Fish" }, _toolbox.GetEndpointsAtPosition(new RigidPath("Ecotoxicological Information")));
            Assert.Equal(new[] { "Duration", "Test guideline" }, _toolbox.GetMetaDataLabels(new RigidPath(Fish), "Fish"));
            // An empty path with no endpoint gives the three guideline values, in sorted order.
            Assert.Equal(new[] { "OECD 105", "OECD 203", "OECD 471" }, _toolbox.GetMetaDataValues(new RigidPath(""), null, "Test guideline"));
            // Same checks identity, so units are shared objects and not copies.
            Assert.Same(_toolbox.GetUnitInfo("mg/L"), _toolbox.GetDataUnitsAtPosition(new RigidPath(Fish), null).Single());
            Assert.Equal("Mass concentration", _toolbox.GetUnitFamily("Mass concentration").Name);
        }

        [Fact]
        public void Data_OfAChemicalWithItsEndpointsAndMetadata()
        {
            var phenol = _fixture.Chem(108952);
            // A Designation built from the split path and an empty Description selects phenol's
            // fish LC50 record. Single requires exactly one such record.
            var fish = _toolbox.GetData(phenol, new Designation(ClientServerFixture.Path(Fish), new Description()), _fixture.Token, null).Single();
            Assert.Equal(8.9, fish.Data.Value);
            Assert.Equal("mg/L", fish.Data.Unit.Unit);
            // The formatted metadata is keyed by label, for example "Duration" maps to "96 h".
            var metadata = _toolbox.GetFormatedMetadata(fish.MetaData.Description, fish.Data);
            Assert.Equal("96 h", metadata["Duration"]);
        }

        [Fact]
        public void Calculators_WorkOnTheStructure()
        {
            var calculators = _toolbox.GetCalculators(false).ToList();
            // Captions are read through a cast to ToolboxObjectInfo.
            var weight = calculators.Single(c => ((ToolboxObjectInfo)c).Caption == "Molecular weight");
            // Looking a calculator up by Guid returns the same object.
            Assert.Same(weight, _toolbox.GetCalculator(weight.Guid));
            var ethanol = _fixture.Chem(64175);

            Assert.Equal(46.07, _toolbox.Calculate(weight, ethanol, _fixture.Token, null).Data.Value);
            // Asking for kg/mol converts the weight: 46.07 divided by 1000 gives 0.04607, compared
            // to six decimals.
            Assert.Equal(0.04607, _toolbox.CalcInUnit(weight, ethanol, _toolbox.GetUnitInfo("kg/mol"), _fixture.Token, null).Data.Value.Value, 6);
            var logKow = calculators.Single(c => ((ToolboxObjectInfo)c).Caption == "log Kow");
            // CAS 108883 is toluene, whose SMILES is "Cc1ccccc1".
            Assert.Equal(2.54, _toolbox.Calculate(logKow, _fixture.Chem(108883), _fixture.Token, null).Data.Value);
        }

        [Fact]
        public void ProfilingAndMetabolism_CategoriesMetabolitesAndGroups()
        {
            var groups = _toolbox.GetProfilers(false).Single(p => ((ToolboxObjectInfo)p).Caption == "Organic functional groups");
            var liver = _toolbox.GetSimulators(false).Single(s => ((ToolboxObjectInfo)s).Caption.StartsWith("Rat liver"));
            Assert.Same(liver, _toolbox.GetSimulator(liver.Guid));
            var methanol = _fixture.Chem(67561);
            // Phenol falls in two categories, given in this order.
            Assert.Equal(new[] { "Phenol", "Aryl" }, _toolbox.GetCategoriesOf(_fixture.Chem(108952), groups, _fixture.Token, null));

            // Methanol gives one metabolite, keyed by the Id of the store's CAS 50000 chemical and
            // carrying its SMILES "C=O".
            var metabolites = _toolbox.GetMetabolitesOf(methanol, liver, _fixture.Token, null);
            Assert.Equal(_fixture.Chem(50000).Id, metabolites.Products.Single().Key);
            Assert.Equal("C=O", metabolites.Products.Single().Value);
            // Each metabolite's Id maps to the categories the profiler gives it.
            var package = _toolbox.GetCategoriesOfPackage(methanol, liver, groups, _fixture.Token, null);
            Assert.Equal(new[] { "Aldehyde" }, package[_fixture.Chem(50000).Id]);

            // An empty source list means no restriction, so all five alcohols come back.
            var alcohols = _toolbox.Group(methanol, groups.Guid, new string[0], _fixture.Token, null);
            Assert.Equal("CCCCCCO CCCCO CCCO CCO CO", Smiles(alcohols));
        }

        // the facade's DisplayProfile hands the structure to the explainer service, which asks the client so
        [Fact]
        public async Task DisplayProfile_ExplainsByTheCategoriesTheProfilerGivesTheStructure()
        {
            var groups = _fixture.Client.Profilers.Single(p => p.Caption == "Organic functional groups");
            // The explainer is asked about the structure by its SMILES and about one category,
            // "Phenol". The answer starts with a header line, followed by the categories.
            var explained = await _fixture.Client.ExplainResultAsync(groups.ResultsExplainer, groups, null, "Oc1ccccc1", null, "Phenol");
            Assert.Equal(new[] { "Organic functional groups puts Oc1ccccc1 in:", "Phenol", "Aryl" }, explained.Explanation);
        }

        // the gap filling's Differences to target asks so, by each profiler with a model list and a knowledge base
        [Fact]
        public async Task SessionCategories_TellTheTargetFromAnAnalogue()
        {
            // A new document and a name search inside it give the list that the category requests
            // below refer to.
            var list = await _fixture.Client.SearchByNameAsync(await _fixture.Client.CreateNewDocumentAsync("Categories", StereoMode.IgnoreStereo), "Phenol", SearchNameOptions.ExactMatch);
            var groups = _fixture.Client.Profilers.Where(p => p.HasModelList && p.HasKnowledgeBase).Single(p => p.Caption == "Organic functional groups");
            // The target and the analogue are named by ChemicalRef of their store Ids. Benzene
            // lacks the Phenol category, which tells it from phenol.
            var target = await _fixture.Client.GetCategoryOfAsync(list, groups, "", new[] { new ChemicalRef(_fixture.Chem(108952).Id) }, "");
            var analogue = await _fixture.Client.GetCategoryOfAsync(list, groups, "", new[] { new ChemicalRef(_fixture.Chem(71432).Id) }, "");
            Assert.Equal(new[] { "Phenol", "Aryl" }, target);
            Assert.Equal(new[] { "Aryl" }, analogue);
        }

        [Fact]
        public void Relevancies_AQsarIsSuitableWhereThePathHoldsItsEndpoint()
        {
            // The list holds every QSAR's Guid, then one profiler's Guid. The result is a
            // dictionary keyed by these Guids.
            var guids = _toolbox.GetQsars(false).Select(q => q.Guid).Append(_toolbox.GetProfilers(false).First().Guid).ToList();
            var relevancies = _toolbox.GetRelevancies(new Designation(ClientServerFixture.Path("Ecotoxicological Information"), new Description()), guids);
            // Only the first QSAR is Suitable at the ecotoxicology path. The second QSAR and the
            // profiler get None.
            Assert.Equal(new[] { RelevancyType.Suitable, RelevancyType.None, RelevancyType.None }, guids.Select(g => relevancies[g].Relevancy));
        }

        [Fact]
        public void QsarsDomainsAndWorkflows_PredictAndCheckTheDomain()
        {
            // Exactly one of the two QSARs sits at the fish position.
            var fish = _toolbox.GetQsarsAtPosition(new RigidPath(Fish), false).Single();
            Assert.Equal(2, _toolbox.GetQsars(false).Count());
            // Benzene gets a prediction between 1 and 100 mg/L and lies inside the model's domain.
            var prediction = _toolbox.PredictByQsar(fish.Guid, _fixture.Chem(71432), _fixture.Token, null);
            Assert.Equal("mg/L", prediction.Data.Unit.Unit);
            Assert.InRange(prediction.Data.Value.Value, 1, 100);
            Assert.Equal(TbDomainStatus.InDomain, prediction.DomainStatus);

            // Phenol falls outside the same QSAR's domain.
            Assert.Equal(TbDomainStatus.OutOfDomain, _toolbox.CheckQsarDomain(fish.Guid, _fixture.Chem(108952), _fixture.Token, null));
            // The prediction's domain is the first domain the facade lists. Checked on its own,
            // that domain also holds toluene.
            Assert.Equal(prediction.DomainId.Guid, _toolbox.GetDomains(false).ElementAt(0).Guid);
            Assert.Equal(TbDomainStatus.InDomain, _toolbox.CheckDomain(prediction.DomainId.Guid, _fixture.Chem(108883), _fixture.Token, null));
            Assert.Empty(_toolbox.GetWorkflows());
            Assert.Same(fish, _toolbox.GetObjectInfo(fish.Guid));
            Assert.NotNull(_toolbox.GetObjectHash(fish.Guid));
        }

        [Fact]
        public void Reporting_PredictionReportQmrfAndSmilesFile()
        {
            var ames = _toolbox.GetQsars(false).Single(q => ((ToolboxObjectInfo)q).Caption == "Ames mutagenicity");
            var report = _toolbox.ReportQsarPrediction(_fixture.Chem(50000), ames.Guid, "checked", _fixture.Token, null, ClientSource.Other);
            // The report's main content is read as UTF-8 text. The comment passed in, "checked",
            // appears in it.
            var text = Encoding.UTF8.GetString(report.Content.Default().MainContent.Content.ToArray());
            Assert.Contains("Prediction: Positive", text);
            Assert.Contains("Comment: checked", text);

            var qmrf = _toolbox.ReportQmrf(ames.Guid, _fixture.Token, null);
            Assert.Contains("Ames mutagenicity", Encoding.UTF8.GetString(qmrf.Content.Default().MainContent.Content.ToArray()));
            // Each line of the SMI file holds a SMILES, a tab and the hyphenated CAS number.
            // restricted counts the chemicals left out and is zero here.
            var file = _toolbox.ExportSmi(new[] { _fixture.Chem(50000), _fixture.Chem(64175) }, _fixture.Token, null, out int restricted);
            Assert.Equal("C=O\t50-00-0\nCCO\t64-17-5\n", Encoding.UTF8.GetString(file));
            Assert.Equal(0, restricted);
        }

        [Fact]
        public void TasksAndOptions_TheTaskReadsTheOptionsThatTheCacheModeSets()
        {
            // AccountStereo shows up as StereoMode true, and a sub task made from this task keeps
            // it.
            var task = _toolbox.GetTask("Import", new TaskCondition(StereoMode.AccountStereo), _fixture.Token, null, 10, true);
            Assert.True(task.StereoMode);
            Assert.True(task.CreateSubWorkTask("Part", 5, true).StereoMode);
            // The task creates chemicals the same way CreateChem does, so "OCC" resolves to the
            // store's ethanol.
            var chemical = task.CreateChemical("OCC", out string problem);
            Assert.Equal(_fixture.Chem(64175).Id, chemical.Id);

            // The task reads the cache options when asked, so changes show on a task made earlier.
            // Only the calculator cache is turned off, and a default CachingOptions turns it back
            // on.
            _toolbox.SetCacheMode(new CachingOptions { UseCalculatorCache = false });
            Assert.False(task.UseCalculatorCache);
            Assert.True(task.UseProfilingCache);
            _toolbox.SetCacheMode(new CachingOptions());
            Assert.True(task.UseCalculatorCache);
            Assert.NotNull(_toolbox.FormatOptions);
        }
    }
}
