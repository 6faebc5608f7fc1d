using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RENDALOR.Toolbox.CS.Declarations.DataFilter;
using RENDALOR.Toolbox.CS.Declarations.Declarations;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.EntryOptions;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Options;
using RENDALOR.Toolbox.CS.Declarations.Results;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.ChemList;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Data;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.SimpleReadAcross;
using Toolbox.Client;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.DataStructures;
using Toolbox.General;
using Toolbox.General.ChemicalList;
using Toolbox.General.EndpointTree;
using Toolbox.General.Metadata;
using Toolbox.General.Predictions;
using Toolbox.General.Server;
using Toolbox.Tests.General;
using Xunit;

namespace Toolbox.Tests.Menus
{
    /// <summary>
    /// The session calls of the data matrix and list menus (part 007), made as the menu items make them,
    /// through the program's client over the Toolbox server stand-in.
    /// </summary>
    public class MenuSessionCallsTests
    {
        private static readonly string[] FishRow = { "Ecotoxicological Information", "Aquatic Toxicity", "LC50", "Fish" };
        private static readonly string[] SolubilityRow = { "Physical Chemical Properties", "Water Solubility" };

        private readonly ToolboxClient _client;
        private IDocument _document;

        public MenuSessionCallsTests()
        {
            _ = TestUnits.Group;
            _client = new ToolboxClient(new ToolboxServer.ToolboxServer());
        }

        /// <summary>
        /// The alcohols of the store: Ethanol, Methanol, 1-Butanol, 1-Propanol, 1-Hexanol
        /// </summary>
        private async Task<IChemicalList> AlcoholsAsync()
        {
            _document = await _client.CreateNewDocumentAsync("Menus", StereoMode.IgnoreStereo);
            return await _client.SearchByNameAsync(_document, "anol", SearchNameOptions.Contains);
        }

        private IResultProducer Row(params string[] path) => _client.StaticProducers.Find(path);

        private static string[] FirstNames(IChemicalList list) => Enumerable.Range(0, list.Count).Select(i => list.Chemical(i).Names[0]).ToArray();

        private static double?[] Values(IResultProducer row, IChemical chemical) =>
            row.GetResults(chemical).OfType<ToolboxDataPointResult>().Select(r => r.Data.Value).ToArray();

        // MP_DM_Tree_Sort: asks for the row's units, then sorts against the first
        private async Task SortAsync(IChemicalList list, IResultProducer row, SortType sortType)
        {
            var units = await _client.ExecuteSessionActionAsync<SortListParameters, SortListResult>("Sorting list", list.Document, list,
                new SortListParameters(row.Id, list.Id, list.Document.Id), true);
            await _client.ExecuteSessionActionAsync<SortListParameters, SortListResult>("Sorting list", list.Document, list,
                new SortListParameters(sortType, row.Id, list.Id, list.Document.Id) { UnitToSortAgainst = units.Units.FirstOrDefault() }, true);
        }

        [Fact]
        public async Task Sort_OrdersTheListByTheRowsMeanValues()
        {
            var list = await AlcoholsAsync();

            await SortAsync(list, Row(FishRow), SortType.Ascending);

            Assert.Equal(new[] { "1-Hexanol", "1-Butanol", "1-Propanol", "Ethanol", "Methanol" }, FirstNames(list));
        }

        [Fact]
        public async Task Sort_PutsTheChemicalsWithoutValueLastInBothOrders()
        {
            var list = await AlcoholsAsync();

            await SortAsync(list, Row(SolubilityRow), SortType.Descending);

            Assert.Equal(new[] { "1-Butanol", "1-Hexanol", "Ethanol", "Methanol", "1-Propanol" }, FirstNames(list));
        }

        [Fact]
        public async Task DeleteNoData_RemovesTheChemicalsWithoutDataInTheRow()
        {
            var list = await AlcoholsAsync();

            var result = await _client.ExecuteSessionActionAsync<DeleteChemWithoutDataParameters, DeleteChemWithoutDataResult>("Filtering chemicals",
                list.Document, list, new DeleteChemWithoutDataParameters(list.Id, list.Document.Id, Row(SolubilityRow).Id));

            Assert.Equal(3, result.RemovedChemicals);
            Assert.Equal(new[] { "1-Butanol", "1-Hexanol" }, FirstNames(list));
        }

        [Fact]
        public async Task AddCommentRow_KeepsTheRowWithTheListOnly()
        {
            var list = await AlcoholsAsync();

            await _client.ExecuteSessionActionAsync<AddCommentRowParameters, AddCommentRowResult>("Insert comment row", list.Document, list,
                new AddCommentRowParameters(list.Document.Id, list.Id) { ProducerId = Row("Comment").Id, RowName = "Reviewer notes" }, true);
            var notComment = await _client.ExecuteSessionActionAsync<AddCommentRowParameters, AddCommentRowResult>("Insert comment row", list.Document, list,
                new AddCommentRowParameters(list.Document.Id, list.Id) { ProducerId = Row(FishRow).Id, RowName = "Other" }, true);

            Assert.Equal(new[] { "Reviewer notes" }, ((ChemicalList)list).CommentRows);
            Assert.Empty(((ChemicalList)list.Document).CommentRows);
            Assert.False(notComment.Success);
        }

        [Fact]
        public async Task FilterResults_ShowsTheMeanOfTheCellsValues()
        {
            var list = await AlcoholsAsync();
            var ethanol = list.Chemical(0);
            var row = Row(FishRow);

            await _client.ExecuteSessionActionAsync<SessionFilterResultsParameters, SessionFilterResultsResult>("Filtering results", list.Document, list,
                new SessionFilterResultsParameters(list.Id, list.Document.Id, row.Id, ResultFilterType.Average), true);

            Assert.Equal(ResultFilterType.Average, row.ResultsFilter);
            Assert.Equal(new double?[] { 12700 }, Values(row, ethanol));
        }

        // MP_DM_Data_TransferToTarget: the data of one chemical of the list read across to the list's target chemical
        private async Task<(IChemicalList List, IChemical Target, MakeSimpleReadAcrossAPIResult Result)> ReadAcrossFromEthanolAsync()
        {
            var alcohols = await AlcoholsAsync();
            var list = await _client.CreateSubListAsync("Around 1-Propanol", ChemListType.WorkList, null, alcohols, alcohols, Enumerable.Range(0, alcohols.Count), alcohols[3]);
            var ethanol = list.Chemical(0);
            var row = Row(FishRow);
            var unit = TestUnits.Unit("mg/L");
            var dataFilter = new DataFilterOptions(unit, new[] { ethanol.Id }, new int[0]);
            var options = new GFStateEntryOptions(ToolboxPredictionApproach.ReadAcross, dataFilter);
            var readAcross = _client.ClientOptions.GapFilling.CalculationOptions.ReadAcross;
            options.PredictionOptions.approachOptions = new GFReadAcrossOptions(readAcross.GetAggregationType(unit.ValueType), readAcross.NearestNeighbours) { IsSimpleReadAcross = true };

            var result = await _client.ExecuteSessionActionAsync<MakeSimpleReadAcrossAPIParameters, MakeSimpleReadAcrossAPIResult>("Simple read-across",
                ethanol.Document, ethanol.List, new MakeSimpleReadAcrossAPIParameters(ethanol, row.Id, ethanol.Id, options));
            return (list, list.TargetChemical, result);
        }

        [Fact]
        public async Task SimpleReadAcross_PredictsTheMeanOfTheNeighboursValuesForTheTarget()
        {
            var (_, target, result) = await ReadAcrossFromEthanolAsync();

            Assert.True(result.Success, result.ErrorMessage);
            Assert.Equal("1-Propanol", target.Names[0]);
            var prediction = Assert.Single(Row(FishRow).GetResults(target).OfType<ToolboxDataPointResult>(), r => r.IsPrediction);
            Assert.Equal(12700, prediction.Data.Value);
            Assert.Equal(result.PredictionId, prediction.DataId);
        }

        [Fact]
        public async Task SimpleReadAcross_FailsForAListWithoutTarget()
        {
            var list = await AlcoholsAsync();
            var ethanol = list.Chemical(0);
            var options = new GFStateEntryOptions(ToolboxPredictionApproach.ReadAcross, new DataFilterOptions(TestUnits.Unit("mg/L"), new[] { ethanol.Id }, new int[0]));

            var result = await _client.ExecuteSessionActionAsync<MakeSimpleReadAcrossAPIParameters, MakeSimpleReadAcrossAPIResult>("Simple read-across",
                ethanol.Document, ethanol.List, new MakeSimpleReadAcrossAPIParameters(ethanol, Row(FishRow).Id, ethanol.Id, options));

            Assert.False(result.Success);
        }

        [Fact]
        public async Task DeletePrediction_RemovesItFromTheTargetsCell()
        {
            var (_, target, _) = await ReadAcrossFromEthanolAsync();
            var row = Row(FishRow);
            var prediction = row.GetResults(target).OfType<ToolboxDataPointResult>().Single(r => r.IsPrediction);

            var deleted = await _client.DeletePredictionAsync(target, null, new[] { prediction });

            Assert.Equal(new[] { prediction.DataId }, deleted.DeletedPredictionIds);
            Assert.Equal(new double?[] { 4555 }, Values(row, target));
        }

        // The numbers MP_LIST_Export's CopyListStatistics copies, one line a list
        [Fact]
        public async Task Statistics_CountTheListsChemicalsDataAndPredictions()
        {
            var (list, _, _) = await ReadAcrossFromEthanolAsync();
            await _client.SetTargetEndpointAsync(list, new DesignationOrderedWithRelevant(
                new DesignationOrdered(FishRow, new Description(), new string[0]), new List<DesignationOrdered>()), false);

            var statistics = list.Statistics;

            Assert.Same(Row(FishRow), list.TargetEndpoint.Producer);
            Assert.Equal((5, 5, 9, 5, 6, 1), (statistics.ChemicalsCount, statistics.ChemicalsWithDataCount, statistics.MeasuredDataCount,
                statistics.ChemicalsWithDataForTargetEndpointCount, statistics.MeasuredDataForTargetEndpointCount, statistics.PredictionsCount));
        }
    }
}
