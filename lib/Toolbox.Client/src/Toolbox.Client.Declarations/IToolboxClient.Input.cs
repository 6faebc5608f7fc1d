using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using RENDALOR.SearchTree;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.InputSearch;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using Toolbox.Client.Declarations.DataStructures;
using Toolbox.General;
using Toolbox.General.EndpointTree;
using Toolbox.General.Substance;
using Toolbox.General.Substance.Id;
using Toolbox.General.Substance.QA;

namespace Toolbox.Client.Declarations
{
    /// <summary>
    /// Asks the user for the name and stereo mode of a new document; false when cancelled.
    /// </summary>
    public delegate bool DocumentNameDefineCallback(out string name, out StereoMode mode);

    /// <summary>
    /// Asks the user for a file of chemicals; false when cancelled.
    /// </summary>
    public delegate bool FileOpenDialogCallback(out string fileName);

    /// <summary>
    /// Asks the user for a data source of the given type (its caption and sub-source); false when cancelled.
    /// </summary>
    public delegate bool SelectDataSourceCallback(out string abstractPath, out string remoteAddress, SubstanceSourceType sourceType);

    /// <summary>
    /// The input actions: documents, searches and selections of chemicals, target endpoint, undo and redo.
    /// The <c>UI*</c> callbacks are set by the input module: the client calls them to ask the user.
    /// </summary>
    public partial interface IToolboxClient : RemoteClients.IExecuteSessionAction
    {
        #region Callback Properties

        DocumentNameDefineCallback UIDocumentNameDefine { get; set; }

        Func<IDocument, Task<UISearchResult>> UICasSearchDialog { get; set; }

        Func<IDocument, Task<UISearchResult>> UICustomIdSearchDialog { get; set; }

        Func<IDocument, Task<UISearchResult>> UIIUCLIDIdSearchDialog { get; set; }

        Func<IDocument, Task<UISearchResult>> UISMARTSSearchDialog { get; set; }

        Func<IDocument, DefineSubstanceMode, Task<UISearchResult>> UISubstanceSearchDialog { get; set; }

        Func<IDocument, Task<UISearchResult>> UINameSearchDialog { get; set; }

        Func<IDocument, Task<UISearchResult>> UISMILESSearchDialog { get; set; }

        /// <summary>
        /// Gets or sets the call that lets the user choose chemicals of a list: caption, document, list, status of each chemical, whether all are chosen at first.
        /// </summary>
        Func<string, IDocument, IChemicalList, IReadOnlyList<ChemicalStatus>, bool, Task<UISearchResult>> UISelectChemicals { get; set; }

        FileOpenDialogCallback UiShowFileOpenDialog { get; set; }

        SelectDataSourceCallback UiSelectDataSource { get; set; }

        /// <summary>
        /// Gets or sets the call that lets the user choose a data source of the type and loads its chemicals into a list of the document.
        /// </summary>
        Func<IDocument, SubstanceSourceType, Task<UISearchResult>> UiSelectFromDataSource { get; set; }

        /// <summary>
        /// Gets or sets the call that lets the user choose a data source of the type and the chemicals of it to take.
        /// </summary>
        Func<IDocument, SubstanceSourceType, Task<UISearchResult>> UiSelectSubstances { get; set; }

        /// <summary>
        /// Gets or sets the call that lets the user choose chemicals of a list: list, status of each chemical, whether all are chosen at first, caption.
        /// </summary>
        Func<IChemicalList, IReadOnlyList<ChemicalStatus>, bool, string, Task<UISearchResult>> UiSelectFromList { get; set; }

        Action<string> UiSetLoadingTaskIndeterminate { get; set; }

        Action<string> UiSetLoadingTaskTerminated { get; set; }

        /// <summary>
        /// Gets or sets the call that lets the user build a query tool search; null when cancelled..
        /// </summary>
        Func<string, SearchGraph> UiGetQueryToolSearchGraph { get; set; }

        #endregion

        #region Document Methods

        IEnumerable<DatabaseToolboxObjectInfo> MetaboliteDatabases { get; }

        /// <summary>
        /// Gets the names of the identifiers that chemicals can be searched by.
        /// </summary>
        IEnumerable<string> AdditionalIds { get; }

        /// <summary>
        /// Asks the user (<see cref="UIDocumentNameDefine"/>) for the name and stereo mode and creates the document; null when cancelled.
        /// </summary>
        Task<IDocument> NewDocumentAsync();

        /// <summary>
        /// The document as a file: its caption, stereo mode and lists with their chemicals.
        /// </summary>
        Task<MemoryStream> SaveDocumentAsync(IDocument document);

        /// <summary>
        /// Opens a document saved by <see cref="SaveDocumentAsync"/>; the messages tell what could not be restored. A stream that
        /// is not a saved document opens none: the document is null and the message says so.
        /// </summary>
        Task<Tuple<IDocument, List<string>>> OpenDocumentAsync(Stream stream, string name);

        Task DeleteChemicalListAsync(IChemicalList list);

        Task RenameChemicalListAsync(IChemicalList list, string caption);

        /// <summary>
        /// Steps the document back to its state before the last change.
        /// </summary>
        Task UnDoAsync(IDocument document);

        /// <summary>
        /// Steps the document forward again to the state undone last.
        /// </summary>
        Task ReDoAsync(IDocument document);

        bool CanUnDo(IDocument document);

        bool CanReDo(IDocument document);

        #endregion

        #region Search Methods

        /// <summary>
        /// Puts the chemicals chosen of a search result into a list of the document (the search's own list when all were chosen).
        /// </summary>
        Task<IChemicalList> AddSearchResultAsync(IDocument document, UISearchResult result);

        /// <summary>
        /// Adds the chemicals chosen of a search result to an existing list.
        /// </summary>
        Task AddToCategoryAsync(IChemicalList list, UISearchResult result);

        Task<IChemicalList> SearchByCustomIdAsync(IDocument document, IdRecord id);

        Task<IChemicalList> UIExecuteCasSearchAsync(IDocument document);

        Task<IChemicalList> UIExecuteNameSearchAsync(IDocument document);

        Task<IChemicalList> UIExecuteCustomIdSearchAsync(IDocument document);

        Task<IChemicalList> UIExecuteIUCLIDIdSearchAsync(IDocument document);

        Task<IChemicalList> UISearchBySmartAsync(IDocument document);

        Task<IChemicalList> UISMILESNameSearchAsync(IDocument document);

        Task<IChemicalList> UISubstanceSearchAsync(IDocument document, DefineSubstanceMode mode);

        /// <summary>
        /// Loads all chemicals of a data source into a list of the document; without a source name the user chooses it (<see cref="UiSelectDataSource"/>).
        /// </summary>
        Task<IChemicalList> UIOpenSourceAsync(IDocument document, SubstanceSourceType sourceType, string sourceName, string subSource);

        /// <summary>
        /// Loads the chemicals of the data source named into a list of the document.
        /// </summary>
        Task<IChemicalList> OpenSourceAsync(IDocument document, string sourceName, SubstanceSourceType sourceType, bool addToDocument, object selectionOptions);

        /// <summary>
        /// Opens the database kept in the directory as a source of the session.
        /// </summary>
        Task OpenDatabaseAsync(string directory);

        /// <summary>
        /// Lets the user choose chemicals of a data source of the type (<see cref="UiSelectFromDataSource"/>), or of a file when no type is given.
        /// </summary>
        Task<IChemicalList> UISelectFromSourceAsync(IDocument document, SubstanceSourceType? sourceType = null);

        /// <summary>
        /// Lets the user choose chemicals among those used last in this session.
        /// </summary>
        Task<IChemicalList> UISelectFromLastUsedChemicalsAsync(IDocument document);

        /// <summary>
        /// Loads again the data source or file loaded last.
        /// </summary>
        Task<IChemicalList> OpenMostRecentSourceAsync(IDocument document);

        /// <summary>
        /// Reads a file of chemicals (CAS numbers, names or SMILES, one a line) chosen by the user (<see cref="UiShowFileOpenDialog"/>)
        /// into a list of the document; <paramref name="reportProgress"/> gets the percentage read.
        /// </summary>
        Task<OpenFileResult> UIOpenFileAsyncAsync(IDocument document, string fileName, CancellationToken token,
            Action<int> reportProgress, Action complete, bool loadOnlySelectedChems);

        /// <summary>
        /// Runs a query tool search; the chemicals found go into a list of the document.
        /// </summary>
        Task<QuerySearchResult> QuerySearchAsync(IDocument document, SearchGraph search, IChemicalList initialList,
            string suggestedName, IEnumerable<int> selectedQueryChemIds);

        /// <summary>
        /// The identifiers that chemicals can be searched by (<c>Meta.Id</c>).
        /// </summary>
        Task<IReadOnlyList<IdentifierProperty>> GetAddIdentifierGroupPropertiesAsync();

        #endregion

        /// <summary>
        /// The ids of the chemicals of the list that may be exported.
        /// </summary>
        Task<IReadOnlyList<Guid>> GetNonRestrictedChemicalsAsync(IDocument document, IChemicalList list);

        /// <summary>
        /// The identity of each chemical of the list, in its order.
        /// </summary>
        Task<IReadOnlyList<SubstanceInfo>> GetSubstanceInfoAsync(IChemicalList list);

        /// <summary>
        /// Cancels the task running now, if it may be cancelled (the Stop button).
        /// </summary>
        void InterruptCurrentTask();

        /// <summary>
        /// Calls the session method and waits for its answer.
        /// </summary>
        TResult ExecuteSessionAction<TParameters, TResult>(TParameters parameters);

        #region Target Endpoint Methods

        #endregion
    }

    /// <summary>
    /// An identifier property that chemicals can be searched by.
    /// </summary>
    public class IdentifierProperty
    {
        public IdentifierProperty(string id)
        {
            Meta = new IdentifierPropertyMeta { Id = id };
        }

        public IdentifierPropertyMeta Meta { get; }
    }

    public class IdentifierPropertyMeta
    {
        public string Id { get; set; }
    }
}
