/*
 * Keeps a local copy of the session's documents and their chemical lists, and runs session calls
 * against it. Search and sub-list calls go through ExecuteSessionActionAsync, which publishes a
 * CurrentTask, marks the affected list as busy, calls the session, and then pulls the changed
 * documents back with SynchronizeAsync. SynchronizeAsync compares the session's lists with the
 * local ones and raises ListStateChanged for each list it removes, adds or changes. The toolbox
 * object catalogs and the endpoint tree are each fetched from the session on first use and reused
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RENDALOR.Toolbox.CS.Declarations.Results;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Data;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Documents;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.GetInfo;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.GetInfo.Chemical;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Grouping;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.InputSearch;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.DataStructures;
using Toolbox.Client.Declarations.DataStructures.ResultProducers;
using Toolbox.Client.Declarations.Events;
using Toolbox.Client.Declarations.Remote;
using Toolbox.General;
using Toolbox.General.ChemicalList;
using Toolbox.General.Server;

namespace Toolbox.Client
{
    /// <summary>
    /// The program's client of a Toolbox server session: it holds the documents and their lists as the session
    /// has them, and runs the session calls through <see cref="ISessionApi"/> as tasks of a document or list.
    /// </summary>
    public partial class ToolboxClient : IToolboxClient
    {
        private readonly ISessionApi _sessionApi;
        private readonly List<Document> _documents = new List<Document>();
        private readonly Lazy<ProducerTree> _staticProducers;
        private readonly Lazy<SessionGetToolboxObjectsResult> _toolboxObjects;
        /// <summary>
        /// Holds one task at a time and is written only through CurrentTask, so every change raises
        /// CurrentTaskChanged.
        /// </summary>
        private ClientTask _currentTask;

        public ToolboxClient(ISessionApi sessionApi)
        {
            _sessionApi = sessionApi;
            Relevancies = new Relevancies(sessionApi);
            // Built on the first read of StaticProducers. If the endpoint tree has no path list,
            // an empty list is used, so the tree can still be built.
            _staticProducers = new Lazy<ProducerTree>(() => new ProducerTree(sessionApi,
                sessionApi.ExecuteSessionMethod<SessionGetEndpointTreeParameters, SessionGetEndpointTreeResult>(new SessionGetEndpointTreeParameters()).Paths
                ?? new List<IReadOnlyList<string>>()));
            // The first read of Profilers, Metabolisms, Databases or Inventories makes one
            // blocking session call, and later reads reuse its result.
            _toolboxObjects = new Lazy<SessionGetToolboxObjectsResult>(() =>
                sessionApi.ExecuteSessionMethod<SessionGetToolboxObjectsParameters, SessionGetToolboxObjectsResult>(new SessionGetToolboxObjectsParameters()));
        }

        #region Events

        /// <summary>
        /// A document was opened or closed.
        /// </summary>
        public event NotifyCollectionChangedEventHandler DocumentCollectionChanged;

        /// <summary>
        /// A list was added, removed or changed.
        /// </summary>
        public event EventHandler<ListStateChangedEventArgs> ListStateChanged;

        /// <summary>
        /// A task started or ended (<see cref="CurrentTask"/>).
        /// </summary>
        public event EventHandler CurrentTaskChanged;

        #endregion

        #region Properties

        public bool IsBatchModeActive { get; set; }

        public IRelevancies Relevancies { get; }

        /// <summary>
        /// A collection that is null in the session's answer reads as empty here and in the three
        /// properties below.
        /// </summary>
        public IEnumerable<ProfilerToolboxObjectInfo> Profilers => _toolboxObjects.Value.Profilers ?? Enumerable.Empty<ProfilerToolboxObjectInfo>();

        public IEnumerable<MetabolismToolboxObjectInfo> Metabolisms => _toolboxObjects.Value.Metabolisms ?? Enumerable.Empty<MetabolismToolboxObjectInfo>();

        public IEnumerable<DatabaseToolboxObjectInfo> Databases => _toolboxObjects.Value.Databases ?? Enumerable.Empty<DatabaseToolboxObjectInfo>();

        public IEnumerable<DatabaseToolboxObjectInfo> Inventories => _toolboxObjects.Value.Inventories ?? Enumerable.Empty<DatabaseToolboxObjectInfo>();

        public ProducerTree StaticProducers => _staticProducers.Value;

        public IReadOnlyList<IDocument> Documents => _documents;

        /// <summary>
        /// Gets the task running now, or null.
        /// </summary>
        public ClientTask CurrentTask
        {
            get => _currentTask;
            private set
            {
                _currentTask = value;
                // Raised on every assignment, including the reset to null when a task ends.
                CurrentTaskChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Document Methods

        public IResultFormatter GetResultFormatter(IToolboxFormatOptions formatOptions = null, bool convert2Preferred = true,
            int maxValues = int.MaxValue, bool writeUnit = true, bool addFamilyName = false)
        {
            // Without options, a default ToolboxFormatOptions is used.
            return new ResultFormatter(formatOptions ?? new ToolboxFormatOptions(), convert2Preferred, maxValues, writeUnit, addFamilyName);
        }

        /// <summary>
        /// Linear search of the open documents; returns null when no document has the id.
        /// </summary>
        public IDocument FindDocument(int documentId) => _documents.FirstOrDefault(d => d.Id == documentId);

        public async Task<IDocument> CreateNewDocumentAsync(string caption, StereoMode stereoMode)
        {
            var result = await _sessionApi.ExecuteSessionMethodAsync<SessionCreateDocumentParameters, SessionCreateDocumentResult>(
                new SessionCreateDocumentParameters(caption, stereoMode));
            // A failure throws before anything is added locally, so no collection event is raised
            // for it.
            if (!result.Success)
            {
                throw new InvalidOperationException(result.ErrorMessage);
            }

            var document = new Document(this, result.DocumentId, caption, stereoMode);
            _documents.Add(document);
            DocumentCollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, document));
            // The document is listed and announced before its lists are pulled, so
            // DocumentCollectionChanged listeners see it before any ListStateChanged for its
            // lists.
            await SynchronizeAsync(document);
            // a new document is unchanged: its history starts with it, as that of an opened document
            History(document).Restart();
            document.AppliedActions = DocumentAppliedActions.None;
            return document;
        }

        public async Task CloseDocumentAsync(IDocument document)
        {
            // The session is told first. The local list and the event change only afterwards, and
            // only if this client still holds the document. The cast throws for an IDocument that
            // is not a Document.
            await _sessionApi.ExecuteSessionMethodAsync<SessionCloseDocumentParameters, SessionCloseDocumentResult>(
                new SessionCloseDocumentParameters(document.Id));
            var index = _documents.IndexOf((Document)document);
            if (index < 0)
            {
                return;
            }

            _documents.RemoveAt(index);
            // The former index is passed with the Remove event so listeners can drop the item at
            // that position.
            DocumentCollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, document, index));
        }

        public async Task<IChemicalList> CreateSubListAsync(string caption, ChemListType listType, string description,
            IChemicalList parent, IChemicalList source, IEnumerable<ChemicalRef> chemicals, ChemicalRef targetChemical = null)
        {
            // Either parent or source must be given. When both are given, the document is taken
            // from parent.
            var document = (parent ?? source).Document;
            // -1 is sent as the parent id both when no parent is given and when the parent is the
            // document itself, and as the source id when source is absent.
            var parameters = new SessionCreateSubListParameters(caption, description, listType, parent == null || parent is IDocument ? -1 : parent.Id,
                document.Id, source?.Id ?? -1, chemicals.ToList(), targetChemical, false);
            // source is passed as the running list, so it shows as busy. The action synchronizes
            // the document before returning, so the new list is already there for FindListById.
            var result = await ExecuteSessionActionAsync<SessionCreateSubListParameters, SessionCreateSubListResult>(caption, document, source, parameters);
            return document.FindListById(result.ResultListId);
        }

        #endregion

        #region Search Methods

        /// <summary>
        /// Searches the chemicals with the CAS number and puts them into a list of the document;
        /// when none is found, an empty list outside the document whose caption says so.
        /// </summary>
        public async Task<IChemicalList> SearchByCasAsync(IDocument document, long cas)
        {
            var result = await ExecuteSessionActionAsync<SessionCasSearchParameters, SessionSearchResult>(
                "Search by CAS number", document, null, new SessionCasSearchParameters(document.Id, cas), true);
            return SearchResultList(document, result);
        }

        /// <summary>
        /// Searches the chemicals by name and puts them into a list of the document;
        /// when none is found, an empty list outside the document whose caption says so.
        /// </summary>
        public async Task<IChemicalList> SearchByNameAsync(IDocument document, string name, SearchNameOptions options)
        {
            var result = await ExecuteSessionActionAsync<SessionNameSearchParameters, SessionSearchResult>(
                "Search by name", document, null, new SessionNameSearchParameters(document.Id, name, options), true);
            return SearchResultList(document, result);
        }

        private static IChemicalList SearchResultList(IDocument document, SessionSearchResult result)
        {
            // A failure, or a success with a negative list id, yields a list that is not added to
            // the document. Its caption carries the session's message, or its error message when
            // there is no message.
            if (result.Success && result.ResultListId >= 0)
            {
                return document.FindListById(result.ResultListId);
            }

            return new ChemicalList(document, null, false, Enumerable.Empty<ChemicalRef>()) { Caption = result.Message ?? result.ErrorMessage };
        }

        #endregion

        #region Chemical Methods

        public string GetSmiles(ChemicalRef chemical)
        {
            // A blocking call. On failure it returns an empty string instead of throwing.
            var result = _sessionApi.ExecuteSessionMethod<GetSmilesAPIParameters, GetSmilesAPIResult>(new GetSmilesAPIParameters(chemical));
            return result.Success ? result.Smiles : string.Empty;
        }

        #endregion

        #region Session Action Methods

        public async Task<TResult> ExecuteSessionActionAsync<TParameters, TResult>(string caption, IDocument document, IChemicalList list,
            TParameters parameters, bool cancelable = false, CancellationTokenSource cancellationSource = null)
        {
            // When no document is given, it is taken from the list.
            document ??= list?.Document;
            // A source from the caller lets the caller cancel too. Otherwise a new source is
            // created, and it can be reached only through the ClientTask.
            var source = cancellationSource ?? new CancellationTokenSource();
            // The list, or failing that the document, is flagged as busy while the call runs.
            var runningList = list as ChemicalList ?? document as ChemicalList;
            // Raises CurrentTaskChanged before the session call starts.
            CurrentTask = new ClientTask(caption, document, list, cancelable, source);
            if (runningList != null)
            {
                runningList.IsTaskRunning = true;
            }

            try
            {
                var result = await _sessionApi.ExecuteSessionMethodAsync(parameters, new SessionApiCallBack<TParameters, TResult>(parameters, source.Token));
                // If cancellation was requested while the session ran, the result is discarded
                // here. The OperationCanceledException skips OnSessionActionDone and
                // synchronization, and the finally block still clears the task.
                source.Token.ThrowIfCancellationRequested();
                OnSessionActionDone(parameters, result);

                // Both the document named by list parameters and the task's document are
                // synchronized. OfType drops nulls, and Distinct makes one call when both are the
                // same document; for example, a sub-list of document 3 run on document 3
                // synchronizes document 3 once.
                var changedDocument = parameters is SessionListParameters listParameters ? FindDocument(listParameters.DocumentId) : null;
                foreach (var changed in new[] { changedDocument, document }.OfType<Document>().Distinct())
                {
                    await SynchronizeAsync(changed);
                }

                return result;
            }
            finally
            {
                // Runs on success, failure and cancellation, so the busy flag and CurrentTask
                // never outlast the call.
                if (runningList != null)
                {
                    runningList.IsTaskRunning = false;
                }

                CurrentTask = null;
            }
        }

        /// <summary>
        /// Cancels the running task, if it may be cancelled.
        /// </summary>
        public void InterruptCurrentTask() => CurrentTask?.Cancel();

        /// <summary>
        /// Brings the lists of the document in line with the session's, raising an event for each list added, removed or changed.
        /// </summary>
        private async Task SynchronizeAsync(Document document)
        {
            var state = await _sessionApi.ExecuteSessionMethodAsync<SessionGetDocumentParameters, SessionGetDocumentResult>(
                new SessionGetDocumentParameters(document.Id));
            // On failure the local lists stay as they were and no events are raised.
            if (!state.Success)
            {
                return;
            }

            RecordState(document, state);
            document.SetChemicals(state.Document.Chemicals);
            // Assigned only when the caption differs.
            if (document.Caption != state.Document.Caption)
            {
                document.Caption = state.Document.Caption;
            }

            // Local lists keyed by id, with gap-filling wrappers replaced by the list they wrap.
            // Duplicate ids would make ToDictionary throw.
            var known = document.AllLists.Select(l => (l as GapFillingStateList)?.List ?? l).OfType<ChemicalList>().ToDictionary(l => l.Id);
            // The document's own id is included, so the document is never taken as removed and its
            // direct children count as having a live parent.
            var current = new HashSet<int>(state.Lists.Select(l => l.Id)) { document.Id };

            // Only the topmost removed list of a dropped branch is detached and announced. For
            // example, if the session dropped list 5 and its child 7, list 5 is removed from its
            // live parent, while 7 is skipped because its parent 5 is gone too. For the document
            // the first test already fails, so its Parent is never read.
            foreach (var removed in known.Values.Where(l => !current.Contains(l.Id) && current.Contains(l.Parent.Id)).ToList())
            {
                ((ChemicalList)removed.Parent).RemoveChild(removed);
                RaiseListStateChanged(removed, ListOperation.Remove);
            }

            foreach (var info in state.Lists)
            {
                if (known.TryGetValue(info.Id, out var list))
                {
                    // A changed caption gives Modified; otherwise the operation is Update.
                    var operation = list.Caption != info.Caption ? ListOperation.Modified : ListOperation.Update;
                    // The producer is captured before SynchronizeTargets can replace the target
                    // endpoint.
                    var targetEndpoint = list.TargetEndpoint?.Producer;
                    // SynchronizeTargets runs first for every known list. The list is refreshed
                    // and announced when SynchronizeTargets reports a change, when the caption
                    // differs, or when the chemicals differ in content or order. A list with none
                    // of these raises no event.
                    if (SynchronizeTargets(list, info) | operation == ListOperation.Modified || !list.SequenceEqual(info.Chemicals))
                    {
                        list.Caption = info.Caption;
                        list.SetChemicals(info.Chemicals);
                        // a new target endpoint is told as such, and as a change of the list's statistics (the document tree's)
                        if (list.TargetEndpoint.Producer != targetEndpoint)
                        {
                            // TargetEndpointChanged is raised before the Modified or Update event.
                            RaiseListStateChanged(list, ListOperation.TargetEndpointChanged);
                        }

                        RaiseListStateChanged(list, operation);
                    }
                    continue;
                }

                // Parents must come before their children in state.Lists. The indexer throws
                // KeyNotFoundException for an unknown parent, and each new list is added to known
                // so its later children can find it.
                var parent = known[info.ParentId];
                list = new ChemicalList(document, parent, info.Id, info.Caption, info.ListType);
                list.SetChemicals(info.Chemicals);
                SynchronizeTargets(list, info);
                parent.AddChild(list);
                known.Add(list.Id, list);
                RaiseListStateChanged(list, ListOperation.Add);
            }
        }

        private void RaiseListStateChanged(ChemicalList list, ListOperation operation)
        {
            // The list's own subscribers are told before the client-wide ListStateChanged.
            list.RaiseStateChanged(operation);
            ListStateChanged?.Invoke(this, new ListStateChangedEventArgs(list, operation));
        }

        #endregion
    }
}
