using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.InputSearch;
using Toolbox.Client;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.Events;
using Toolbox.General;
using Toolbox.General.ChemicalList;
using Toolbox.General.Server;
using Toolbox.Tests.General;
using Xunit;

namespace Toolbox.Tests.Client
{
    /// <summary>
    /// The client's documents, lists and searches over the Toolbox server stand-in, as the program joins them.
    /// </summary>
    public class ToolboxClientTests
    {
        private readonly ToolboxClient _client = new ToolboxClient(new ToolboxServer.ToolboxServer());

        [Fact]
        public async Task CreateNewDocument_IsFoundByIdAndAnnounced()
        {
            var added = new List<object>();
            _client.DocumentCollectionChanged += (_, e) => added.AddRange(e.NewItems.Cast<object>());

            var document = await _client.CreateNewDocumentAsync("Aliphatic alcohols", StereoMode.IgnoreStereo);

            Assert.Same(document, _client.FindDocument(document.Id));
            Assert.Equal(new object[] { document }, added);
            Assert.Equal(("Aliphatic alcohols", StereoMode.IgnoreStereo, 0), (((IChemicalList)document).Caption, document.StereoMode, document.Count));
        }

        [Fact]
        public async Task SearchByCas_PutsTheChemicalsFoundIntoAListOfTheDocument()
        {
            var document = await _client.CreateNewDocumentAsync("Search", StereoMode.AsItIs);
            var lists = new List<ListStateChangedEventArgs>();
            _client.ListStateChanged += (_, e) => lists.Add(e);

            var ethanol = await _client.SearchByCasAsync(document, 64175);
            var benzene = await _client.SearchByCasAsync(document, 71432);

            Assert.Equal(new[] { ethanol, benzene }, document.ChildLists);
            Assert.Equal(new[] { ethanol, benzene }, lists.Select(e => e.ChemicalList));
            Assert.All(lists, e => Assert.Equal(ListOperation.Add, e.Operation));
            Assert.Equal(("CAS 64-17-5", ChemListType.SearchByCas, document), (ethanol.Caption, ethanol.ListType, ethanol.Parent));
            Assert.Equal("CCO", ethanol.Smiles(ethanol.Single()));
            Assert.Equal("c1ccccc1", benzene.Smiles(benzene.Single()));
        }

        [Fact]
        public async Task SearchByCas_NotInTheStore_GivesAnEmptyListAndSaysSo()
        {
            var document = await _client.CreateNewDocumentAsync("Search", StereoMode.AsItIs);

            var list = await _client.SearchByCasAsync(document, 123456);

            Assert.Empty(list);
            Assert.Contains("123-45-6", list.Caption);
            Assert.Contains("no chemical", list.Caption);
            Assert.Empty(document.ChildLists);
        }

        [Fact]
        public async Task SearchByName_FindsTheChemicalByAnyOfItsNames()
        {
            var document = await _client.CreateNewDocumentAsync("Search", StereoMode.AsItIs);

            var list = await _client.SearchByNameAsync(document, "methylbenzene", SearchNameOptions.ExactMatch);

            Assert.Equal(ChemListType.SearchByName, list.ListType);
            Assert.Equal(new[] { "Cc1ccccc1" }, list.Select(list.Smiles));
        }

        [Fact]
        public async Task CreateSubList_FromASearchResult_HoldsTheChosenChemicalsUnderItsParent()
        {
            var document = await _client.CreateNewDocumentAsync("Analogues", StereoMode.AsItIs);
            var found = await _client.SearchByNameAsync(document, "ol", SearchNameOptions.Contains);

            var subList = await _client.CreateSubListAsync("First two", ChemListType.WorkList, null, found, found, found.Take(2));

            Assert.Equal(new[] { subList }, found.ChildLists);
            Assert.Same(found, subList.Parent);
            Assert.Equal(found.Take(2), subList);
            Assert.Same(subList, document.FindListById(subList.Id));
        }

        [Fact]
        public async Task CloseDocument_RemovesItFromTheClientAndTheSession()
        {
            var kept = await _client.CreateNewDocumentAsync("Kept", StereoMode.AsItIs);
            var closed = await _client.CreateNewDocumentAsync("Closed", StereoMode.AsItIs);
            NotifyCollectionChangedEventArgs removal = null;
            _client.DocumentCollectionChanged += (_, e) => removal = e;

            await _client.CloseDocumentAsync(closed);

            Assert.Equal(new[] { kept }, _client.Documents);
            Assert.Equal((NotifyCollectionChangedAction.Remove, 1), (removal.Action, removal.OldStartingIndex));
            var afterClose = await _client.ExecuteSessionActionAsync<SessionCasSearchParameters, SessionSearchResult>(
                "Search", null, null, new SessionCasSearchParameters(closed.Id, 50000));
            Assert.False(afterClose.Success);
        }

        [Fact]
        public async Task ExecuteSessionAction_CancelledThroughItsSource_EndsTheTask()
        {
            var document = await _client.CreateNewDocumentAsync("Search", StereoMode.AsItIs);
            var cancellation = new CancellationTokenSource();
            cancellation.Cancel();

            await Assert.ThrowsAnyAsync<OperationCanceledException>(() => _client.ExecuteSessionActionAsync<SessionCasSearchParameters, SessionSearchResult>(
                "Search", document, null, new SessionCasSearchParameters(document.Id, 50000), true, cancellation));

            Assert.Null(_client.CurrentTask);
            Assert.Empty(document.ChildLists);
        }

        [Fact]
        public async Task GetTextResult_ReadsTheChemicalsDataAtTheRow_AggregatedToOneValue()
        {
            _ = TestUnits.Group;
            var document = await _client.CreateNewDocumentAsync("Data", StereoMode.AsItIs);
            var ethanol = await _client.SearchByCasAsync(document, 64175);
            var lc50 = ethanol.FindResultProducer(new[] { "Ecotoxicological Information", "Aquatic Toxicity", "LC50" });
            var formatter = _client.GetResultFormatter(new ToolboxFormatOptions(System.Globalization.CultureInfo.InvariantCulture));

            Assert.Equal("1.42E+04 mg/L; 1.12E+04 mg/L", ethanol.GetTextResult(lc50, ethanol.Chemical(0), false, formatter));
            Assert.Equal("1.27E+04 mg/L", ethanol.GetTextResult(lc50, ethanol.Chemical(0), true, formatter));
        }
    }
}
