/*
 * Runs menu item providers of the data matrix and object menus against a client started for each
 * test, with cell contexts built over lists of alcohols found by name. Each provider gets its
 * services and a cell context, and its non-public methods are called by reflection. While a method
 * runs, RunAsync installs its own synchronization context, which counts the posted async steps and
 * catches their failures. RunAsync then waits until those steps and the client's current task are
 * done. Results are read back from the list, its child lists, the matrix text or the producer
 * tree.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using RENDALOR.Toolbox.CS.Declarations.Declarations;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.EntryOptions;
using RENDALOR.Toolbox.CS.Declarations.Results;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.ChemList;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Data;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.SimpleReadAcross;
using Toolbox.App.DataMatrix;
using Toolbox.App.Services;
using Toolbox.Client;
using Toolbox.Client.Declarations;
using Toolbox.General;
using Toolbox.General.ChemicalList;
using Toolbox.General.EndpointTree.Endpoint;
using Toolbox.General.Predictions;
using Toolbox.General.Server;
using Toolbox.Infrastructure.MenuContexts;
using Toolbox.Modules.DataMatrix.MenuItemProviders;
using Toolbox.Modules.Menus.DataMatrixMenus;
using Toolbox.Modules.Menus.DataMatrixMenus.ExplainableResultsContext;
using Toolbox.Modules.Menus.TbObjectMenus;
using Xunit;

namespace Toolbox.Tests.Menus
{
    /// <summary>
    /// The menu items of the Menus module run as the program runs them: each provider made anew with the program's services and
    /// the context of a data matrix cell, its item's action run through the program's client over the server stand-in.
    /// What follows a dialog (the program's dialogs are WPF windows) is checked by reading.
    /// </summary>
    public class MenuActionsTests
    {
        private static readonly string[] FishRow = { "Ecotoxicological Information", "Aquatic Toxicity", "LC50", "Fish" };
        private static readonly string[] SolubilityRow = { "Physical Chemical Properties", "Water Solubility" };

        /// <summary>
        /// xUnit makes a new instance of the class for each test, so every test starts its own
        /// client and works in its own documents.
        /// </summary>
        private readonly ToolboxClient _client = TheProgram.Start();
        private readonly ToolboxClientService _clientService = new ToolboxClientService();

        /// <summary>
        /// The alcohols of the store: Ethanol, Methanol, 1-Butanol, 1-Propanol, 1-Hexanol.
        /// </summary>
        private async Task<IChemicalList> AlcoholsAsync()
        {
            var document = await _client.CreateNewDocumentAsync("Menus", StereoMode.IgnoreStereo);
            // Tests index this list in the order the summary gives: 0 is Ethanol and 3 is
            // 1-Propanol.
            return await _client.SearchByNameAsync(document, "anol", SearchNameOptions.Contains);
        }

        /// <summary>
        /// Tests compare producers with Assert.Same, so this lookup has to return the same instance
        /// on every call.
        /// </summary>
        private IResultProducer Row(params string[] path) => _client.StaticProducers.Find(path);

        /// <summary>
        /// A null chemical makes the cell a row header. Every helper builds a new DataMatrixModel,
        /// so the cell sees the list as it stands at the time of the call.
        /// </summary>
        private static DM_TreeCellContext Header(IChemicalList list, IResultProducer row) => new DM_TreeCellContext(new DataMatrixModel(list).Cell(row, null, new[] { row }));

        private static DM_DataCellContext DataCell(IChemicalList list, IResultProducer row, IChemical chemical) =>
            new DM_DataCellContext(new DataMatrixModel(list).Cell(row, chemical, new[] { row }));

        private static DM_DepictionCellContext Depiction(IChemicalList list, int index) => new DM_DepictionCellContext(new DataMatrixModel(list).DepictionCell(list.Chemical(index)));

        private static string[] Names(IChemicalList list) => Enumerable.Range(0, list.Count).Select(i => list.Chemical(i).Names[0]).ToArray();

        /// <summary>
        /// Finds a non-public instance method by name. An exception it throws arrives wrapped in
        /// TargetInvocationException, and out arguments are written back into args.
        /// </summary>
        private static object Call(object provider, string method, params object[] args) =>
            provider.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(provider, args);

        /// <summary>
        /// Runs the provider's method that the item's command calls to its end: its steps and the client's session task.
        /// </summary>
        private async Task RunAsync(object provider, string method, params object[] args)
        {
            // Kept so that the test thread's own context comes back even if the call throws.
            var previous = SynchronizationContext.Current;
            var context = new ActionContext();
            // Installed before the call, so awaits inside the method capture ActionContext and
            // async void methods report their start and end to it.
            SynchronizationContext.SetSynchronizationContext(context);
            try
            {
                Call(provider, method, args);
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }

            // Polls every 10 ms, for about 10 seconds at most, while a step is pending or the
            // client runs a session task. Reaching the limit does not fail the test by itself; the
            // asserts that follow do.
            for (int i = 0; i < 1000 && (context.Running > 0 || _client.CurrentTask != null); i++)
            {
                await Task.Delay(10);
            }

            // A failing posted step shows up only here, and Error holds just the last one.
            Assert.Null(context.Error);
        }

        /// <summary>
        /// Runs the action's steps one after another off the test's thread, keeping the failure of a step.
        /// </summary>
        private class ActionContext : SynchronizationContext
        {
            /// <summary>
            /// Counts async operations begun and not yet finished; it is changed with Interlocked
            /// because steps finish on pool threads.
            /// </summary>
            public int Running;

            public System.Exception Error;

            public override void OperationStarted() => Interlocked.Increment(ref Running);

            public override void OperationCompleted() => Interlocked.Decrement(ref Running);

            /// <summary>
            /// The base Post queues to the thread pool. The wrapper sets this context on that
            /// thread, so later awaits come back through it and stay counted.
            /// </summary>
            public override void Post(SendOrPostCallback callback, object state) => base.Post(_ =>
            {
                SetSynchronizationContext(this);
                try
                {
                    callback(state);
                }
                catch (System.Exception e)
                {
                    // Exceptions of async void methods are posted to the captured context and land
                    // here instead of going unhandled on a pool thread.
                    Error = e;
                }
            }, null);
        }

        [Fact]
        public async Task Sort_OrdersTheListByTheRowsValues()
        {
            var list = await AlcoholsAsync();

            // Sorts ascending by the fish LC50 values; Names reads the list itself, so the sort
            // reorders the list in place.
            await RunAsync(new MP_DM_Tree_Sort { ClientService = _clientService, Context = Header(list, Row(FishRow)) }, "OnSortAscending");

            Assert.Equal(new[] { "1-Hexanol", "1-Butanol", "1-Propanol", "Ethanol", "Methanol" }, Names(list));
        }

        [Fact]
        public async Task Function_ShowsTheMeanOfTheCellsValues()
        {
            var list = await AlcoholsAsync();
            var row = Row(FishRow);

            await RunAsync(new MP_DM_Tree_Function { ClientService = _clientService, Context = Header(list, row) }, "OnFilterTypeChanged", ResultFilterType.Average);

            // Chemical 0 is Ethanol, whose two values of 14200 and 11200 mg/L average to 12700,
            // shown as 1.27E+04.
            Assert.Equal("1.27E+04 mg/L", new DataMatrixModel(list).Text(row, list.Chemical(0)));
        }

        [Fact]
        public async Task TargetEndpoint_IsDefinedAtTheRow_AndUndefined()
        {
            var list = await AlcoholsAsync();
            var provider = new MP_DM_Tree_Endpoint { CommandInvokeService = new CommandInvokeService(), Context = Header(list, Row(FishRow)) };

            // The same provider and header are reused, so Undefine acts on the endpoint that
            // DefineHere set.
            await RunAsync(provider, "DefineHere");
            Assert.Same(Row(FishRow), list.TargetEndpoint.Producer);
            Assert.True((bool)Call(provider, "IsUndefineAllowed"));

            await RunAsync(provider, "Undefine");
            Assert.Null(list.TargetEndpoint.Producer);
        }

        [Fact]
        public async Task SetNewTarget_MakesAListWhoseTargetIsTheChemical()
        {
            var list = await AlcoholsAsync();

            // Index 3 is 1-Propanol; the new list hangs under the searched list rather than
            // replacing it.
            await RunAsync(new MP_DM_Depict_SetAsNewTarget { ClientService = _clientService, Context = Depiction(list, 3) }, "SetAsNewTarget");

            var created = Assert.Single(list.ChildLists);
            Assert.Equal(("New List", "1-Propanol"), (created.Caption, created.TargetChemical?.Names[0]));
        }

        [Fact]
        public async Task TransferToTarget_TakesTheDataOfAnotherChemicalOfAListWithTarget()
        {
            var alcohols = await AlcoholsAsync();
            // Holds all five alcohols, with alcohols[3], 1-Propanol, as the target.
            var list = await _client.CreateSubListAsync("Around 1-Propanol", ChemListType.WorkList, null, alcohols, alcohols, Enumerable.Range(0, 5), alcohols[3]);
            bool CanTransfer(int index) => (bool)Call(new MP_DM_Data_TransferToTarget { Context = DataCell(list, Row(FishRow), list.Chemical(index)) }, "CanLoadData");

            Assert.True(CanTransfer(0));
            // Index 3 is the target itself, and the searched list below has no target, so neither
            // may load data.
            Assert.False(CanTransfer(3));
            Assert.False((bool)Call(new MP_DM_Data_TransferToTarget { Context = DataCell(alcohols, Row(FishRow), alcohols.Chemical(0)) }, "CanLoadData"));
        }

        [Fact]
        public async Task TransferToTarget_PredictsTheValueChosen()
        {
            var alcohols = await AlcoholsAsync();
            var list = await _client.CreateSubListAsync("Around 1-Propanol", ChemListType.WorkList, null, alcohols, alcohols, Enumerable.Range(0, 5), alcohols[3]);
            var ethanol = list.Chemical(0);

            // the item's steps, its dialogs left out: the cell's data, the values its choice offers, the one kept (11200 of 14200
            // and 11200 mg/L), the read-across
            var filter = (await new DataUseService { ClientService = _clientService }.GetDatDataDistribution(list, new[] { (ITreeNodeEndpoint)Row(FishRow) }, false,
                chemicalIds: new[] { ethanol.ChemRef.Id })).Options;
            // Only the results the filter still counts as remaining are offered, as the item does.
            var offered = ((IEnumerable<ToolboxDataPointResult>)Call(new MP_DM_Data_TransferToTarget { Context = DataCell(list, Row(FishRow), ethanol) }, "GetDataPointResults"))
                .Where(r => filter.RemainingDataIds.Contains(r.DataId)).ToList();
            var kept = offered.Single(r => r.Data.Value == 11200);
            // Passes the ids of the results not kept and the id of the kept one, so the filter
            // leaves 11200 as Ethanol's only value for the read-across.
            filter.SetRemainingIds(new Guid[0], offered.Except(new[] { kept }).Select(r => r.DataId), new[] { ethanol.Id }, new[] { kept.DataId });
            var made = await _client.ExecuteSessionActionAsync<MakeSimpleReadAcrossAPIParameters, MakeSimpleReadAcrossAPIResult>("Simple read-across", list.Document, list,
                new MakeSimpleReadAcrossAPIParameters(ethanol, Row(FishRow).Id, ethanol.Id, new GFStateEntryOptions(ToolboxPredictionApproach.ReadAcross, filter)));

            // The prediction on the target, found by the id the action returned, carries the
            // single kept value unchanged.
            Assert.Equal(11200d, Row(FishRow).GetResults(list.TargetChemical).OfType<ToolboxDataPointResult>().Single(r => r.DataId == made.PredictionId).Data.Value);
        }

        [Fact]
        public async Task Search_OfTheNameAndCasRows_GivesTheChemicalsNamesAndCasNumber()
        {
            var list = await AlcoholsAsync();
            var rows = new DataMatrixModel(list).Rows.Select(r => r.Producer).ToList();
            object Found(string method, string row)
            {
                // One slot for the out argument; reflection writes the found value back into it.
                var args = new object[1];
                Assert.True((bool)Call(new MP_DM_Data_OnlineSearch { Context = DataCell(list, rows.Single(r => r.Caption == row), list.Chemical(0)) }, method, args));
                return args[0];
            }

            Assert.Equal(new[] { "Ethanol", "Ethyl alcohol" }, Found("CanSearchChemicalName", "Name"));
            Assert.Equal("64-17-5", Found("CanSearchCas", "Cas"));
        }

        [Fact]
        public async Task Remove_IsForAListReadFromAFile_AndLeavesTheChemicalOut()
        {
            var file = Path.GetTempFileName();
            await File.WriteAllLinesAsync(file, new[] { "64-17-5", "67-56-1" });
            var document = await _client.CreateNewDocumentAsync("Menus", StereoMode.IgnoreStereo);
            var list = (await _client.UIOpenFileAsyncAsync(document, file, CancellationToken.None, null, null, false)).OpenedList;
            // Deleted once the list is open; nothing below reads the file.
            File.Delete(file);
            var provider = new MP_DM_Depict_Delete { ClientService = _clientService, Context = Depiction(list, 0) };

            Assert.True((bool)Call(provider, "CanDelete"));
            // Chemical 0 comes from the file's first line, which the search test shows is
            // Ethanol's CAS number. The item leaves it out by making a child list of the rest.
            await RunAsync(provider, "OnDeleteChemical");

            Assert.Equal(new[] { "Methanol" }, Names(Assert.Single(list.ChildLists)));
        }

        [Fact]
        public async Task Copy_OfTheStructureCell_GivesTheChemicalsSmiles()
        {
            var list = await AlcoholsAsync();

            // GetContent is public and returns its text directly, so it is called without
            // RunAsync.
            Assert.Equal("CCO", new MP_DM_Depict_Copy { ClientService = _clientService, Context = Depiction(list, 0) }.GetContent());
        }

        [Fact]
        public async Task Focus_FindsTheMetabolitesOfTheParentChemical()
        {
            var list = await AlcoholsAsync();
            // Runs the client's first metabolism as a session action on the list; the result is a
            // new list, found by its id in the document.
            var result = await _client.ExecuteSessionActionAsync<MultiplyStructureToListAPIParameters, MultiplyStructureToListAPIResult>("Metabolism", list.Document, list,
                new MultiplyStructureToListAPIParameters(list.Document.Id, list.Id, new ListMultiplicationOptions(MultiplicationType.Metabolism, _client.Metabolisms.First().Guid)));
            var parent = list.Document.FindListById(result.ResultListId);

            Assert.True((bool)Call(new MP_DM_Depict_FocusMixtureComponent { Context = Depiction(parent, 0) }, "CanExecuteFocus"));
            // The child list whose target is Ethanol has to hold CC=O among its chemicals' SMILES,
            // which the result list's Smiles gives.
            Assert.Contains("CC=O", parent.ChildLists.Single(l => l.TargetChemical.Names[0] == "Ethanol").Select(parent.Smiles));
        }

        [Fact]
        public async Task CommentRows_AreShownUnderComment()
        {
            var list = await AlcoholsAsync();
            await _client.ExecuteSessionActionAsync<AddCommentRowParameters, AddCommentRowResult>("Insert comment row", list.Document, list,
                new AddCommentRowParameters(list.Document.Id, list.Id) { ProducerId = Row("Comment").Id, RowName = "Reviewer notes" });

            // The new row is expected last, one level under its Comment parent.
            var row = new DataMatrixModel(list).Rows.Last();

            Assert.Equal(("Reviewer notes", "Comment", 1), (row.Producer.Caption, row.Producer.Parent.Caption, row.Depth));
        }

        [Fact]
        public async Task AboutAndAOP_AreEnabledWhereTheSessionHasThem()
        {
            var list = await AlcoholsAsync();
            // About takes a profiler as its context, not a matrix cell.
            bool HasAbout(string profiler) => (bool)Call(new MP_OBJ_About { Context = _client.Profilers.Single(p => p.Caption == profiler) }, "ExistsAboutCommand");
            bool HasAop(params string[] path) =>
                (bool)Call(new MP_DM_Tree_ActivateAOP { AopService = new ToolboxAOPService { ClientService = _clientService }, Context = Header(list, Row(path)) }, "CanExecuteAOP");

            Assert.True(HasAbout("Organic functional groups"));
            Assert.False(HasAbout("Protein binding alerts"));
            Assert.True(HasAop("Ecotoxicological Information", "Aquatic Toxicity"));
            // The aquatic toxicity node offers an AOP and the water solubility row does not.
            Assert.False(HasAop(SolubilityRow));
        }
    }
}
