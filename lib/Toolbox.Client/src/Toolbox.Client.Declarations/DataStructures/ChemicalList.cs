using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.Toolbox.CS.Declarations.Results;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using Toolbox.Client.Declarations.Events;
using Toolbox.General.ChemicalList;

namespace Toolbox.Client.Declarations.DataStructures
{
    /// <summary>
    /// A list of chemicals of a document, as the client holds it: its chemicals and child lists.
    /// A list made outside the document (a search result to choose from) has no id and no parent.
    /// </summary>
    public partial class ChemicalList : IChemicalList
    {
        private List<ChemicalRef> _chemicals;
        private string _caption;
        private readonly List<IChemicalList> _childLists = new List<IChemicalList>();

        public ChemicalList(IDocument document, IChemicalList parent, bool inDocument, IEnumerable<ChemicalRef> chemicals)
        {
            Document = document;
            Parent = parent;
            Id = inDocument ? 0 : -1;
            ListType = ChemListType.UserSelection;
            _chemicals = chemicals?.ToList() ?? new List<ChemicalRef>();
        }

        /// <summary>
        /// A list (not in the document) of the chemicals of <paramref name="parent"/> at the given indexes.
        /// </summary>
        public ChemicalList(string caption, IChemicalList parent, IEnumerable<int> indexes)
            : this(parent.Document, parent, false, indexes.Where(i => i >= 0 && i < parent.Count).Select(i => parent[i]))
        {
            Caption = caption;
        }

        internal ChemicalList(IDocument document, IChemicalList parent, int id, string caption, ChemListType listType)
        {
            Document = document ?? this as IDocument;
            Parent = parent;
            Id = id;
            Caption = caption;
            ListType = listType;
            _chemicals = new List<ChemicalRef>();
        }

        public int Id { get; }

        public string Caption
        {
            get => _caption;
            internal set
            {
                _caption = value;
                OnPropertyChanged();
            }
        }

        public ChemListType ListType { get; }

        public IChemicalList Parent { get; }

        public IDocument Document { get; }

        public IReadOnlyList<IChemicalList> ChildLists => _childLists;

        public bool IsTaskRunning { get; internal set; }

        public ITargetEndpoint TargetEndpoint { get; internal set; } = new Client.TargetEndpoint(null, new List<Toolbox.General.EndpointTree.Endpoint.ITreeNodeEndpoint>());

        public int Count => _chemicals.Count;

        public event EventHandler<ListStateChangedEventArgs> StateChanged;

        public string Smiles(ChemicalRef chemical) => Document.OwnerClient.GetSmiles(chemical);

        public string GetTextResult(IResultProducer producer, IChemical chemical, bool aggregatedData = false, IResultFormatter formatter = null)
        {
            formatter ??= Document.OwnerClient.GetResultFormatter();
            return formatter.Format(producer.GetResults(chemical, aggregatedData), Smiles(new ChemicalRef(chemical.Id)));
        }

        public IResultProducer FindResultProducer(IEnumerable<string> path) => Document.OwnerClient.StaticProducers.Find(path);

        public ChemicalRef this[int index] => _chemicals[index];

        public IChemical Chemical(int index) => new Chemical(this, _chemicals[index]);

        public int IndexOfChem(ChemicalRef chemical) => _chemicals.IndexOf(chemical);

        public IChemical TargetChemical { get; internal set; }

        public bool IsBusy => IsTaskRunning || _childLists.Any(l => l.IsBusy);

        public IReadOnlyList<IResultProducer> RootProducers => Document.OwnerClient.StaticProducers.RootProducers;

        public ISet<IResultProducer> HiddenNodes { get; } = new HashSet<IResultProducer>();

        public ICasProducer CasProducer => (ICasProducer)IdentityProducer(ResultProducers.ChemicalIdentityKind.Cas);

        public ListStatistics Statistics => ListStatistics.Of(this);

        /// <summary>
        /// Gets or sets the hints of the session for the list.
        /// </summary>
        public IReadOnlyCollection<ClientHelpBit> HelpBits { get; internal set; } = new List<ClientHelpBit>();

        /// <summary>
        /// Gets or sets the names of the comment rows that the user added to the list's data matrix.
        /// </summary>
        public IReadOnlyList<string> CommentRows { get; internal set; } = new List<string>();

        public IEnumerator<ChemicalRef> GetEnumerator() => _chemicals.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public override string ToString() => Caption;

        internal void SetChemicals(IEnumerable<ChemicalRef> chemicals) => _chemicals = chemicals.ToList();

        internal void AddChild(IChemicalList list) => _childLists.Add(list);

        internal void RemoveChild(IChemicalList list) => _childLists.RemoveAll(child => child.Id == list.Id);

        /// <summary>
        /// Puts <paramref name="replacement"/> (the gap filling state list of a child list) in the place of the child list.
        /// </summary>
        internal void ReplaceChild(IChemicalList list, IChemicalList replacement) => _childLists[_childLists.IndexOf(list)] = replacement;

        internal void RaiseStateChanged(ListOperation operation) => StateChanged?.Invoke(this, new ListStateChangedEventArgs(this, operation));
    }
}
