/*
 * Keeps documents and their lists in step with the remote session and fills lists with chemicals
 * from searches, data sources, files and the query tool. Documents are saved and opened as
 * indented JSON, and undo and redo replay earlier session states from a per-document history.
 * Choices come from UI callbacks that the shell assigns, and a callback left null or a dialog the
 * user cancels makes the matching method return null. Three pieces of state are shared:
 * `_histories` keyed by document id, `_lastUsedChemicals` capped at `LastUsedChemicalsCount`, and
 * `_mostRecentSource`, which replays the last source or file opening. Undo and redo can only step
 * through states that `RecordState` has kept.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using RENDALOR.SearchTree;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.ChemList;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Documents;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.GetInfo;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Grouping;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.InputSearch;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.DataStructures;
using Toolbox.Client.Declarations.DataStructures.ResultProducers;
using Toolbox.Client.Declarations.Events;
using Toolbox.General;
using Toolbox.General.ChemicalList;
using Toolbox.General.EndpointTree;
using Toolbox.General.EndpointTree.Endpoint;
using Toolbox.General.Helper;
using Toolbox.General.IUCLID.Id;
using Toolbox.General.Substance;
using Toolbox.General.Substance.Id;
using Toolbox.General.Substance.QA;

namespace Toolbox.Client
{
    /// <summary>
    /// The input actions of the client: documents (new, open, save, undo, redo), the searches and selections that put
    /// chemicals into lists, and the target endpoint of a list.
    /// </summary>
    public partial class ToolboxClient : IChemicalIdentitySource
    {
        /// <summary>
        /// How many chemicals the client remembers as last used.
        /// </summary>
        private const int LastUsedChemicalsCount = 100;

        /// <summary>
        /// One history per document id, created the first time `History` is asked for that
        /// document.
        /// </summary>
        private readonly Dictionary<int, DocumentHistory> _histories = new Dictionary<int, DocumentHistory>();
        /// <summary>
        /// Most recent first, at most `LastUsedChemicalsCount` entries; `RememberLastUsed` removes
        /// a chemical before putting it in front, so re-adding one moves it rather than duplicating
        /// it.
        /// </summary>
        private readonly List<ChemicalRef> _lastUsedChemicals = new List<ChemicalRef>();
        /// <summary>
        /// Null until `UIOpenSourceAsync` or `UIOpenFileAsyncAsync` runs; after that it repeats
        /// that opening on whatever document `OpenMostRecentSourceAsync` passes in.
        /// </summary>
        private Func<IDocument, Task<IChemicalList>> _mostRecentSource;

        #region Callback Properties

        /// <summary>
        /// Returns false when the user declines; `NewDocumentAsync` then creates nothing.
        /// </summary>
        public DocumentNameDefineCallback UIDocumentNameDefine { get; set; }

        public Func<IDocument, Task<UISearchResult>> UICasSearchDialog { get; set; }

        public Func<IDocument, Task<UISearchResult>> UICustomIdSearchDialog { get; set; }

        public Func<IDocument, Task<UISearchResult>> UIIUCLIDIdSearchDialog { get; set; }

        public Func<IDocument, Task<UISearchResult>> UISMARTSSearchDialog { get; set; }

        public Func<IDocument, DefineSubstanceMode, Task<UISearchResult>> UISubstanceSearchDialog { get; set; }

        public Func<IDocument, Task<UISearchResult>> UINameSearchDialog { get; set; }

        public Func<IDocument, Task<UISearchResult>> UISMILESSearchDialog { get; set; }

        /// <summary>
        /// Takes a caption, the document, the list to pick from, optional per-chemical statuses
        /// (null except after a file read) and a flag that is true only when called from
        /// `UIOpenFileAsyncAsync`.
        /// </summary>
        public Func<string, IDocument, IChemicalList, IReadOnlyList<ChemicalStatus>, bool, Task<UISearchResult>> UISelectChemicals { get; set; }

        /// <summary>
        /// Returns false when the user cancels; the chosen path comes back through the out
        /// parameter.
        /// </summary>
        public FileOpenDialogCallback UiShowFileOpenDialog { get; set; }

        /// <summary>
        /// Returns false when the user cancels; on success it yields the source name and sub-source
        /// through its out parameters.
        /// </summary>
        public SelectDataSourceCallback UiSelectDataSource { get; set; }

        public Func<IDocument, SubstanceSourceType, Task<UISearchResult>> UiSelectFromDataSource { get; set; }

        public Func<IDocument, SubstanceSourceType, Task<UISearchResult>> UiSelectSubstances { get; set; }

        public Func<IChemicalList, IReadOnlyList<ChemicalStatus>, bool, string, Task<UISearchResult>> UiSelectFromList { get; set; }

        public Action<string> UiSetLoadingTaskIndeterminate { get; set; }

        public Action<string> UiSetLoadingTaskTerminated { get; set; }

        public Func<string, SearchGraph> UiGetQueryToolSearchGraph { get; set; }

        #endregion

        #region Document Methods

        /// <summary>
        /// Falls back to an empty sequence so callers can enumerate without checking for null.
        /// </summary>
        public IEnumerable<DatabaseToolboxObjectInfo> MetaboliteDatabases => _toolboxObjects.Value.MetaboliteDatabases ?? Enumerable.Empty<DatabaseToolboxObjectInfo>();

        public IEnumerable<string> AdditionalIds => _toolboxObjects.Value.AdditionalIds ?? Enumerable.Empty<string>();

        /// <summary>
        /// Returns null, without any session call, when no name callback is set or the user cancels
        /// it.
        /// </summary>
        public async Task<IDocument> NewDocumentAsync()
        {
            if (UIDocumentNameDefine == null || !UIDocumentNameDefine(out var name, out var mode))
            {
                return null;
            }

            return await CreateNewDocumentAsync(name, mode);
        }

        /// <summary>
        /// Reads the current state from the session, then writes the document as the root entry
        /// with each list's chemical ids, target chemical, target endpoint and comment rows. The
        /// stream is rewound so the caller reads from the start, and the caller owns it.
        /// </summary>
        public async Task<MemoryStream> SaveDocumentAsync(IDocument document)
        {
            var state = await GetStateAsync(document);
            var file = WithTargets(new DocumentFile
            {
                Id = document.Id,
                Caption = document.Caption,
                StereoMode = document.StereoMode,
                Chemicals = state.Document.Chemicals.Select(c => c.Id).ToList(),
                Lists = state.Lists.Select(l => WithTargets(new DocumentFileList
                {
                    Id = l.Id, ParentId = l.ParentId, Caption = l.Caption, ListType = l.ListType, Chemicals = l.Chemicals.Select(c => c.Id).ToList()
                }, l)).ToList()
            }, state.Document);
            var stream = new MemoryStream();
            JsonSerializer.Serialize(stream, file, new JsonSerializerOptions { WriteIndented = true });
            stream.Position = 0;
            // Marks the current state as saved, so `RecordState` later reports no modification if
            // the document returns to exactly this state.
            History(document).Saved = History(document).Current;
            ((Document)document).AppliedActions = DocumentAppliedActions.None;
            return stream;
        }

        /// <summary>
        /// A stream that is not valid JSON, or whose JSON has no `Lists`, yields a null document
        /// and one message naming the file instead of an exception.
        /// </summary>
        public async Task<Tuple<IDocument, List<string>>> OpenDocumentAsync(Stream stream, string name)
        {
            DocumentFile file;
            try
            {
                file = await JsonSerializer.DeserializeAsync<DocumentFile>(stream);
            }
            catch (JsonException)
            {
                file = null;
            }
            // the open document command shows the messages of a failed open
            if (file?.Lists == null)
            {
                return new Tuple<IDocument, List<string>>(null, new List<string> { $"{name} is not a Toolbox document." });
            }

            // A fresh session document is created first, and the file's lists are restored into
            // it.
            var document = await CreateNewDocumentAsync(file.Caption ?? name, file.StereoMode);
            // The root keeps the file's id but takes the new document's caption; parent id -1
            // marks it as the top.
            var root = WithTargets(new SessionListInfo { Id = file.Id, ParentId = -1, Caption = document.Caption, ListType = document.ListType, Chemicals = Refs(file.Chemicals) }, file);
            var lists = file.Lists.Select(l => WithTargets(new SessionListInfo { Id = l.Id, ParentId = l.ParentId, Caption = l.Caption, ListType = l.ListType, Chemicals = Refs(l.Chemicals) }, l)).ToList();
            // `KeepIds = false` lets the session assign its own ids rather than reuse the ones
            // stored in the file.
            var result = await _sessionApi.ExecuteSessionMethodAsync<SessionRestoreDocumentParameters, SessionRestoreDocumentResult>(
                new SessionRestoreDocumentParameters(document.Id, root, lists) { KeepIds = false });
            if (!result.Success)
            {
                throw new InvalidOperationException(result.ErrorMessage);
            }

            // Once the session holds the restored lists, the history is cut back to the single
            // current state, which also counts as saved, so undo cannot go back past the open.
            await SynchronizeAsync((Document)document);
            History(document).Restart();
            ((Document)document).AppliedActions = DocumentAppliedActions.None;
            return new Tuple<IDocument, List<string>>(document, result.Messages.ToList());
        }

        public async Task DeleteChemicalListAsync(IChemicalList list)
        {
            // Passes no list, so the task is shown against the document as a whole.
            await ExecuteSessionActionAsync<SessionDeleteListParameters, SessionDeleteListResult>(
                "Delete list", list.Document, null, new SessionDeleteListParameters(list.Document.Id, list.Id));
        }

        public async Task RenameChemicalListAsync(IChemicalList list, string caption)
        {
            // The document itself is renamed with list id -1; any other list is renamed by its own
            // id.
            await ExecuteSessionActionAsync<SessionRenameListParameters, SessionRenameListResult>(
                "Rename list", list.Document, null, new SessionRenameListParameters(list is IDocument ? -1 : list.Id, list.Document.Id, caption));
        }

        /// <summary>
        /// `Index` is -1 before any state is kept and 0 at the oldest one; both mean there is
        /// nothing to undo.
        /// </summary>
        public bool CanUnDo(IDocument document) => History(document).Index > 0;

        /// <summary>
        /// With 3 kept states and `Index` 2 there is nothing to redo; with `Index` 1 redo restores
        /// state 2.
        /// </summary>
        public bool CanReDo(IDocument document) => History(document).Index < History(document).States.Count - 1;

        public async Task UnDoAsync(IDocument document)
        {
            if (CanUnDo(document))
            {
                // The index moves before the restore, so the history already points at the
                // restored state while the session call runs.
                await RestoreAsync(document, --History(document).Index, "Undo");
            }
        }

        public async Task ReDoAsync(IDocument document)
        {
            if (CanReDo(document))
            {
                await RestoreAsync(document, ++History(document).Index, "Redo");
            }
        }

        /// <summary>
        /// Sends the whole stored state (root and every list) back to the session, which replaces
        /// the document's lists with it.
        /// </summary>
        private async Task RestoreAsync(IDocument document, int index, string caption)
        {
            var state = History(document).States[index];
            await ExecuteSessionActionAsync<SessionRestoreDocumentParameters, SessionRestoreDocumentResult>(
                caption, document, null, new SessionRestoreDocumentParameters(document.Id, state.Document, state.Lists));
        }

        private DocumentHistory History(IDocument document)
        {
            if (!_histories.TryGetValue(document.Id, out var history))
            {
                _histories.Add(document.Id, history = new DocumentHistory());
            }

            return history;
        }

        /// <summary>
        /// Keeps the document's state after a change (of its lists, their chemicals, targets or comment rows), so that it can be
        /// stepped back to; a state equal to the current one is not kept.
        /// </summary>
        private void RecordState(Document document, SessionGetDocumentResult state)
        {
            // `Current` is null while `Index` is -1, so the equality check only runs once at least
            // one state exists.
            var history = History(document);
            var key = StateKey(state);
            // Skipping a state whose key matches `Current` means that re-reading an unchanged
            // document, or reaching the same state again after a restore, adds nothing to the
            // history.
            if (history.Index >= 0 && StateKey(history.Current) == key)
            {
                return;
            }

            // Drops every state after the current one before adding the new state. Example: states
            // A, B, C with `Index` 0 after two undos; a change removes B and C, appends D, and
            // sets `Index` to 1, so redo is no longer possible.
            history.States.RemoveRange(history.Index + 1, history.States.Count - history.Index - 1);
            history.States.Add(state);
            history.Index = history.States.Count - 1;
            // The document counts as unmodified only when the new state's key equals the saved
            // state's key; with nothing saved yet, every kept state marks it modified.
            document.AppliedActions = history.Saved != null && StateKey(history.Saved) == key ? DocumentAppliedActions.None : DocumentAppliedActions.Modified;
        }

        /// <summary>
        /// The key has one segment per list, root first and in session order, holding id, parent,
        /// caption, type, chemical ids, target chemical, the target endpoint's path and comment
        /// rows. Two states are equal only if all of these match in the same order.
        /// </summary>
        private static string StateKey(SessionGetDocumentResult state) =>
            string.Join("|", new[] { state.Document }.Concat(state.Lists)
                .Select(l => $"{l.Id}:{l.ParentId}:{l.Caption}:{l.ListType}:{string.Join(",", l.Chemicals.Select(c => c.Id))}:{l.TargetChemical?.Id}:"
                    + $"{string.Join("#", l.TargetEndpoint?.TargetEndpoint.RigidPath ?? Enumerable.Empty<string>())}:{string.Join(",", l.CommentRows ?? new List<string>())}"));

        /// <summary>
        /// A failed call throws `InvalidOperationException` with the session's message, so callers
        /// never receive an unsuccessful state.
        /// </summary>
        private async Task<SessionGetDocumentResult> GetStateAsync(IDocument document)
        {
            var state = await _sessionApi.ExecuteSessionMethodAsync<SessionGetDocumentParameters, SessionGetDocumentResult>(
                new SessionGetDocumentParameters(document.Id));
            if (!state.Success)
            {
                throw new InvalidOperationException(state.ErrorMessage);
            }

            return state;
        }

        /// <summary>
        /// A null id list, such as a file entry without chemicals, becomes an empty list of refs.
        /// </summary>
        private static List<ChemicalRef> Refs(IEnumerable<Guid> ids) => (ids ?? Enumerable.Empty<Guid>()).Select(id => new ChemicalRef(id)).ToList();

        /// <summary>
        /// Gives the file's list holding the target chemical, target endpoint and comment rows of the session's list.
        /// </summary>
        private static T WithTargets<T>(T file, SessionListInfo list) where T : DocumentFileList
        {
            file.TargetChemical = list.TargetChemical?.Id;
            // The endpoint is kept as a string in the Toolbox's own serialization, so the JSON
            // file stores it without knowing its structure; `WithTargets(SessionListInfo,
            // DocumentFileList)` reads it back.
            file.TargetEndpoint = list.TargetEndpoint == null ? null : SerializationHelper.SerializeObjectToString(list.TargetEndpoint);
            file.CommentRows = list.CommentRows?.ToList();
            return file;
        }

        /// <summary>
        /// Gives the session's list holding the target chemical, target endpoint and comment rows of the file's list.
        /// </summary>
        private static SessionListInfo WithTargets(SessionListInfo list, DocumentFileList file)
        {
            // The inverse of the file-side `WithTargets`: a missing target chemical or endpoint
            // stays null, and comment rows are taken over as they are.
            list.TargetChemical = file.TargetChemical == null ? null : new ChemicalRef(file.TargetChemical.Value);
            list.TargetEndpoint = file.TargetEndpoint == null ? null : SerializationHelper.DeserializeObjectFromString<DesignationOrderedWithRelevant>(file.TargetEndpoint);
            list.CommentRows = file.CommentRows;
            return list;
        }

        #endregion

        #region Search Methods

        /// <summary>
        /// Returns null, changing nothing, when the result is null or selects no chemical;
        /// otherwise the selected chemicals are remembered as last used.
        /// </summary>
        public async Task<IChemicalList> AddSearchResultAsync(IDocument document, UISearchResult result)
        {
            var chemicals = result?.SelectedChemicals;
            if (chemicals == null || chemicals.Count == 0)
            {
                return null;
            }

            RememberLastUsed(chemicals);
            var found = result.ChemList;
            // A found list counts as part of this document only when it has a parent and belongs
            // to this document; lists built outside the document (sources not added, last used
            // chemicals) do not.
            var inDocument = found.Parent != null && found.Document == document;
            // If every chemical of a list already in the document is selected, that list is
            // returned as is. Example: a found list of 10 with 10 selected is kept; with 4
            // selected, a new user-selection list of 4 is created.
            if (inDocument && chemicals.Count == found.Count)
            {
                return found;
            }

            var list = await CreateSubListAsync(result.Caption ?? found.Caption, ChemListType.UserSelection, null, document, null, chemicals);
            // Deleted only after the new list exists, so the document keeps just the narrowed
            // selection and never loses both lists.
            if (inDocument && list != null)
            {
                await DeleteChemicalListAsync(found);
            }

            return list;
        }

        public async Task AddToCategoryAsync(IChemicalList list, UISearchResult result)
        {
            var chemicals = result?.SelectedChemicals;
            if (chemicals == null || chemicals.Count == 0)
            {
                return;
            }

            RememberLastUsed(chemicals);
            // The task is shown against the list receiving the chemicals.
            await ExecuteSessionActionAsync<SessionAddToListParameters, SessionAddToListResult>(
                "Add chemicals", list.Document, list, new SessionAddToListParameters(list.Document.Id, list.Id, chemicals));
        }

        /// <summary>
        /// Searches the chemicals having the identifier and puts them into a list of the document; when none is found,
        /// an empty list outside the document whose caption says so.
        /// </summary>
        public async Task<IChemicalList> SearchByCustomIdAsync(IDocument document, IdRecord id)
        {
            // The any flag is only set for an `AdditionalUCLIDId` that asks for it; every other
            // identifier searches with it false.
            var any = id is AdditionalUCLIDId iuclidId && iuclidId.Any;
            // Text ids send their value and integer ids send it as a decimal string; any other
            // kind sends its `ToString()`.
            var value = id switch { StringId text => text.Value, IntegerId number => number.Value.ToString(), _ => id.ToString() };
            var result = await ExecuteSessionActionAsync<SessionCustomIdSearchParameters, SessionSearchResult>(
                "Search by identifier", document, null, new SessionCustomIdSearchParameters(document.Id, id.Name, value, any), true);
            return SearchResultList(document, result);
        }

        public Task<IChemicalList> UIExecuteCasSearchAsync(IDocument document) => SearchWithDialogAsync(document, UICasSearchDialog);

        public Task<IChemicalList> UIExecuteNameSearchAsync(IDocument document) => SearchWithDialogAsync(document, UINameSearchDialog);

        public Task<IChemicalList> UIExecuteCustomIdSearchAsync(IDocument document) => SearchWithDialogAsync(document, UICustomIdSearchDialog);

        public Task<IChemicalList> UIExecuteIUCLIDIdSearchAsync(IDocument document) => SearchWithDialogAsync(document, UIIUCLIDIdSearchDialog);

        public Task<IChemicalList> UISearchBySmartAsync(IDocument document) => SearchWithDialogAsync(document, UISMARTSSearchDialog);

        public Task<IChemicalList> UISMILESNameSearchAsync(IDocument document) => SearchWithDialogAsync(document, UISMILESSearchDialog);

        /// <summary>
        /// The mode is captured in a lambda so the substance dialog fits the one-argument shape
        /// that `SearchWithDialogAsync` takes.
        /// </summary>
        public Task<IChemicalList> UISubstanceSearchAsync(IDocument document, DefineSubstanceMode mode) =>
            SearchWithDialogAsync(document, d => UISubstanceSearchDialog(d, mode));

        /// <summary>
        /// Shows the dialog of a search and puts the chemicals chosen into a list of the document.
        /// </summary>
        private async Task<IChemicalList> SearchWithDialogAsync(IDocument document, Func<IDocument, Task<UISearchResult>> dialog)
        {
            // A dialog callback left unset returns null rather than throwing.
            if (document == null || dialog == null)
            {
                return null;
            }

            return await AddSearchResultAsync(document, await dialog(document));
        }

        public async Task<IChemicalList> UIOpenSourceAsync(IDocument document, SubstanceSourceType sourceType, string sourceName, string subSource)
        {
            if (document == null)
            {
                return null;
            }

            // When no source name is given, the user picks both the source and its sub-source; a
            // cancelled or missing dialog returns null.
            if (sourceName == null)
            {
                if (UiSelectDataSource == null || !UiSelectDataSource(out sourceName, out subSource, sourceType))
                {
                    return null;
                }
            }

            // Stored before the open runs, so `OpenMostRecentSourceAsync` can repeat this source
            // even if this open throws.
            _mostRecentSource = d => OpenSourceAsync(d, sourceName, sourceType, true, subSource);
            return await _mostRecentSource(document);
        }

        public async Task<IChemicalList> OpenSourceAsync(IDocument document, string sourceName, SubstanceSourceType sourceType, bool addToDocument, object selectionOptions)
        {
            var result = await ExecuteSessionActionAsync<SessionOpenSourceParameters, SessionSearchResult>(
                $"Open {sourceName}", document, null, new SessionOpenSourceParameters(document.Id, sourceName, sourceType, addToDocument), true);
            if (!result.Success)
            {
                throw new InvalidOperationException(result.ErrorMessage);
            }

            // When added, the list is looked up by the id the session returns; otherwise a list
            // outside the document is built from the returned chemicals and captioned with the
            // source name.
            return addToDocument
                ? document.FindListById(result.ResultListId)
                : new ChemicalList(document, null, false, result.ChemicalList) { Caption = sourceName };
        }

        public async Task OpenDatabaseAsync(string directory)
        {
            var result = await _sessionApi.ExecuteSessionMethodAsync<SessionOpenDatabaseParameters, SessionOpenDatabaseResult>(new SessionOpenDatabaseParameters(directory));
            if (!result.Success)
            {
                throw new InvalidOperationException(result.ErrorMessage);
            }
        }

        public async Task<IChemicalList> UISelectFromSourceAsync(IDocument document, SubstanceSourceType? sourceType = null)
        {
            if (document == null)
            {
                return null;
            }

            if (sourceType == null)
            {
                // A null source type means reading a file, letting the user pick among the
                // chemicals read.
                var read = await UIOpenFileAsyncAsync(document, null, CancellationToken.None, null, null, true);
                return read.OpenedList;
            }

            var source = UiSelectFromDataSource == null ? null : await UiSelectFromDataSource(document, sourceType.Value);
            if (source?.ChemList == null)
            {
                return null;
            }

            // When the source requires it and a picker is set, the user's choice replaces the
            // source result; a cancelled pick flows on to `AddSearchResultAsync`, which returns
            // null for it.
            if (source.MustSelect && UISelectChemicals != null)
            {
                source = await UISelectChemicals(source.LoadedDataSourceName ?? source.Caption, document, source.ChemList, null, false);
            }

            return await AddSearchResultAsync(document, source);
        }

        public async Task<IChemicalList> UISelectFromLastUsedChemicalsAsync(IDocument document)
        {
            if (document == null || _lastUsedChemicals.Count == 0 || UISelectChemicals == null)
            {
                return null;
            }

            // A temporary list outside the document, so only the chemicals the user picks become a
            // list of the document.
            var lastUsed = new ChemicalList(document, null, false, _lastUsedChemicals) { Caption = "Last used chemicals" };
            return await AddSearchResultAsync(document, await UISelectChemicals(lastUsed.Caption, document, lastUsed, null, false));
        }

        public async Task<IChemicalList> OpenMostRecentSourceAsync(IDocument document)
        {
            return _mostRecentSource == null || document == null ? null : await _mostRecentSource(document);
        }

        public async Task<OpenFileResult> UIOpenFileAsyncAsync(IDocument document, string fileName, CancellationToken token,
            Action<int> reportProgress, Action complete, bool loadOnlySelectedChems)
        {
            // A given file name skips the dialog; without a name, a missing or cancelled dialog
            // reports `UserCanceled` and reads nothing.
            if (string.IsNullOrEmpty(fileName) && (UiShowFileOpenDialog == null || !UiShowFileOpenDialog(out fileName)))
            {
                return new OpenFileResult { UserCanceled = true };
            }

            var records = new List<string>();
            var lines = await File.ReadAllLinesAsync(fileName, token);
            for (int i = 0; i < lines.Length; i++)
            {
                token.ThrowIfCancellationRequested();
                // Only the first field of each line is kept, split at a tab, comma or semicolon
                // and trimmed; blank records are skipped. Example: "ABC, x" becomes "ABC".
                var record = lines[i].Split('\t', ',', ';')[0].Trim();
                if (record.Length > 0)
                {
                    records.Add(record);
                }

                // Reports whole percentages of lines processed: for 3 lines it reports 33, 66 and
                // 100. The loop body never runs for an empty file, so there is no division by
                // zero.
                reportProgress?.Invoke((i + 1) * 100 / lines.Length);
            }

            var caption = Path.GetFileName(fileName);
            // A linked token source lets cancelling the caller's token also cancel the session
            // call.
            var result = await ExecuteSessionActionAsync<SessionReadChemicalsParameters, SessionReadChemicalsResult>(
                $"Read {caption}", document, null, new SessionReadChemicalsParameters(document.Id, caption, records), true, CancellationTokenSource.CreateLinkedTokenSource(token));
            // Called before the success check, so `complete` runs even when the read fails and an
            // exception follows.
            complete?.Invoke();
            if (!result.Success)
            {
                throw new InvalidOperationException(result.ErrorMessage);
            }

            IChemicalList list = document.FindListById(result.ResultListId);
            // When asked, the user narrows the chemicals read, and the list is replaced by the
            // result of `AddSearchResultAsync`; otherwise the whole list is remembered as last
            // used.
            if (list != null && loadOnlySelectedChems && UISelectChemicals != null)
            {
                list = await AddSearchResultAsync(document, await UISelectChemicals(caption, document, list, result.ChemicalStatuses, true));
            }
            else if (list != null)
            {
                RememberLastUsed(list);
            }

            // The replay reads the same file again with no progress, no completion callback and no
            // selection step, returning only the opened list.
            _mostRecentSource = d => UIOpenFileAsyncAsync(d, fileName, CancellationToken.None, null, null, false).ContinueWith(t => t.Result.OpenedList);
            return new OpenFileResult { FileName = fileName, OpenedList = list, NotFound = result.NotFound.ToList() };
        }

        public async Task<QuerySearchResult> QuerySearchAsync(IDocument document, SearchGraph search, IChemicalList initialList,
            string suggestedName, IEnumerable<int> selectedQueryChemIds)
        {
            // A missing document is taken from the initial list; without either, or without a
            // search graph, nothing is searched.
            document ??= initialList?.Document;
            if (document == null || search == null)
            {
                return null;
            }

            // -1 searches the whole document; a sub-list narrows the search to its chemicals.
            var inList = initialList != null && !(initialList is IDocument) ? initialList.Id : -1;
            var result = await ExecuteSessionActionAsync<SessionQuerySearchParameters, SessionQuerySearchResult>(
                "Query tool search", document, initialList, new SessionQuerySearchParameters(document.Id, inList, suggestedName ?? "Query tool", search), true);
            var list = SearchResultList(document, result);
            RememberLastUsed(list);
            return new QuerySearchResult
            {
                Chemicals = list,
                Sucess = result.Success,
                DatCount = result.DataPointCount,
                ChemsWithData = result.ChemicalsWithData,
                DataAugmentationStatus = "0"
            };
        }

        public async Task<IReadOnlyList<IdentifierProperty>> GetAddIdentifierGroupPropertiesAsync()
        {
            var result = await _sessionApi.ExecuteSessionMethodAsync<SessionGetIdentifiersParameters, SessionGetIdentifiersResult>(new SessionGetIdentifiersParameters());
            // A null identifier list from the session gives an empty result.
            return (result.Identifiers ?? new List<string>()).Select(id => new IdentifierProperty(id)).ToList();
        }

        /// <summary>
        /// Keeps the chemicals as the last used ones, the latest first.
        /// </summary>
        private void RememberLastUsed(IEnumerable<ChemicalRef> chemicals)
        {
            if (chemicals == null)
            {
                return;
            }

            // Walking the chemicals in reverse and inserting each at the front keeps their given
            // order at the head. Example: last used [X] with [A, B] gives [B, X], then [A, B, X].
            foreach (var chemical in chemicals.Reverse().ToList())
            {
                _lastUsedChemicals.Remove(chemical);
                _lastUsedChemicals.Insert(0, chemical);
            }
            // Trims the oldest entries beyond the cap: with a cap of 100, a list of 103 loses its
            // last 3.
            if (_lastUsedChemicals.Count > LastUsedChemicalsCount)
            {
                _lastUsedChemicals.RemoveRange(LastUsedChemicalsCount, _lastUsedChemicals.Count - LastUsedChemicalsCount);
            }
        }

        #endregion

        #region Chemical Methods

        public async Task<IReadOnlyList<Guid>> GetNonRestrictedChemicalsAsync(IDocument document, IChemicalList list)
        {
            var result = await _sessionApi.ExecuteSessionMethodAsync<GetNonRestrictedChemicalsParameters, GetNonRestrictedChemicalsResult>(
                new GetNonRestrictedChemicalsParameters(document.Id, list.Id));
            // A failed call throws with the session's message instead of returning an empty list.
            if (!result.Success)
            {
                throw new InvalidOperationException(result.ErrorMessage);
            }

            return result.Chemicals;
        }

        public async Task<IReadOnlyList<SubstanceInfo>> GetSubstanceInfoAsync(IChemicalList list)
        {
            var result = await _sessionApi.ExecuteSessionMethodAsync<GetSubstanceInfosParameters, GetSubstanceInfosResult>(
                new GetSubstanceInfosParameters(list.Document.Id, list.Id));
            // A failed call throws with the session's message instead of returning an empty list.
            if (!result.Success)
            {
                throw new InvalidOperationException(result.ErrorMessage);
            }

            return result.Substances;
        }

        /// <summary>
        /// Names and CAS numbers have their own producers; every other kind shares the generic
        /// identity producer, which is given the kind.
        /// </summary>
        public IResultProducer IdentityProducer(ChemicalIdentityKind kind) => kind switch
        {
            ChemicalIdentityKind.Name => new ChemicalNameIdentityProducer(_sessionApi),
            ChemicalIdentityKind.Cas => new CasIdentityProducer(_sessionApi),
            _ => new ChemicalIdentityProducer(_sessionApi, kind)
        };

        /// <summary>
        /// Calls the session synchronously, with no task, caption or cancellation, unlike
        /// `ExecuteSessionActionAsync`.
        /// </summary>
        public TResult ExecuteSessionAction<TParameters, TResult>(TParameters parameters) => _sessionApi.ExecuteSessionMethod<TParameters, TResult>(parameters);

        #endregion

        /// <summary>
        /// The states a document had, to step back and forth between; <see cref="Saved"/> is the one last saved.
        /// </summary>
        private class DocumentHistory
        {
            public List<SessionGetDocumentResult> States { get; } = new List<SessionGetDocumentResult>();

            /// <summary>
            /// -1 means no state has been kept yet; otherwise it indexes `States`.
            /// </summary>
            public int Index { get; set; } = -1;

            public SessionGetDocumentResult Current => Index >= 0 ? States[Index] : null;

            /// <summary>
            /// Set by saving and by `Restart`; `RecordState` compares new states with it to decide
            /// whether the document is modified.
            /// </summary>
            public SessionGetDocumentResult Saved { get; set; }

            /// <summary>
            /// Keeps only the current state, as the one saved.
            /// </summary>
            public void Restart()
            {
                // Keeps the current state as the only one and also as the saved one, so both undo
                // and redo become unavailable.
                var current = Current;
                States.Clear();
                States.Add(current);
                Index = 0;
                Saved = current;
            }
        }

        /// <summary>
        /// The content of a document file: the document as a list (its id the parent id of its top lists) and its lists.
        /// </summary>
        private class DocumentFile : DocumentFileList
        {
            /// <summary>
            /// Written into every saved file.
            /// </summary>
            public int Version { get; set; } = 1;

            public StereoMode StereoMode { get; set; }

            /// <summary>
            /// `OpenDocumentAsync` treats a file whose `Lists` is null as not being a Toolbox
            /// document.
            /// </summary>
            public List<DocumentFileList> Lists { get; set; }
        }

        private class DocumentFileList
        {
            public int Id { get; set; }

            /// <summary>
            /// Holds the id of the list's parent; the root of a document carries -1 when restored.
            /// </summary>
            public int ParentId { get; set; }

            public string Caption { get; set; }

            public ChemListType ListType { get; set; }

            /// <summary>
            /// Chemical ids only; `Refs` turns them back into chemical refs when a file is opened.
            /// </summary>
            public List<Guid> Chemicals { get; set; }

            public Guid? TargetChemical { get; set; }

            /// <summary>Gets or sets the target endpoint and its relevant endpoints, in the Toolbox's serialization format, or null.</summary>
            public string TargetEndpoint { get; set; }

            public List<string> CommentRows { get; set; }
        }
    }
}
