using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Threading;
using System.Threading.Tasks;
using RENDALOR.Toolbox.CS.Declarations.Results;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using Toolbox.Client.Declarations.DataStructures.ResultProducers;
using Toolbox.Client.Declarations.Events;
using Toolbox.General;
using Toolbox.General.ChemicalList;
using Toolbox.General.Server;

namespace Toolbox.Client.Declarations
{
    /// <summary>
    /// The client of a Toolbox server session: its documents, lists and toolbox objects.
    /// </summary>
    public partial interface IToolboxClient
    {
        /// <summary>
        /// A document was opened or closed.
        /// </summary>
        event NotifyCollectionChangedEventHandler DocumentCollectionChanged;

        /// <summary>
        /// A list of a document was added, removed or changed.
        /// </summary>
        event EventHandler<ListStateChangedEventArgs> ListStateChanged;

        bool IsBatchModeActive { get; }

        IReadOnlyList<IDocument> Documents { get; }

        /// <summary>
        /// Gets the endpoint tree: the rows of the data matrix.
        /// </summary>
        ProducerTree StaticProducers { get; }

        IRelevancies Relevancies { get; }

        IEnumerable<ProfilerToolboxObjectInfo> Profilers { get; }

        IEnumerable<MetabolismToolboxObjectInfo> Metabolisms { get; }

        /// <summary>
        /// The formatter of the results of the data matrix.
        /// </summary>
        IResultFormatter GetResultFormatter(IToolboxFormatOptions formatOptions = null, bool convert2Preferred = true,
            int maxValues = int.MaxValue, bool writeUnit = true, bool addFamilyName = false);

        IDocument FindDocument(int documentId);

        Task<IDocument> CreateNewDocumentAsync(string caption, StereoMode stereoMode);

        Task CloseDocumentAsync(IDocument document);

        Task<IChemicalList> SearchByCasAsync(IDocument document, long cas);

        Task<IChemicalList> SearchByNameAsync(IDocument document, string name, SearchNameOptions options);

        string GetSmiles(ChemicalRef chemical);

        Task<IChemicalList> CreateSubListAsync(string caption, ChemListType listType, string description,
            IChemicalList parent, IChemicalList source, IEnumerable<ChemicalRef> chemicals, ChemicalRef targetChemical = null);

        /// <summary>
        /// Executes a session API call as a task of the document/list, showing <paramref name="caption"/> while it runs.
        /// </summary>
        Task<TResult> ExecuteSessionActionAsync<TParameters, TResult>(string caption, IDocument document, IChemicalList list,
            TParameters parameters, bool cancelable = false, CancellationTokenSource cancellationSource = null);
    }
}
