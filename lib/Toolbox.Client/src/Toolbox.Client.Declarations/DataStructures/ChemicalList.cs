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

        public IEnumerable<IChemicalList> ChildLists => _childLists;

        public bool IsTaskRunning { get; internal set; }

        public ITargetEndpoint TargetEndpoint { get; internal set; } = new Client.TargetEndpoint(null, new List<Toolbox.General.EndpointTree.Endpoint.ITreeNodeEndpoint>());

        public int Count => _chemicals.Count;

        public event EventHandler<ListStateChangedEventArgs> StateChanged;

        public string Smiles(ChemicalRef chemical) => Document.OwnerClient.GetSmiles(chemical);

        public string GetTextResult(IResultProducer producer, IChemical chemical, bool aggregatedData, IResultFormatter formatter)
        {
            var chemicalRef = chemical as ChemicalRef ?? new ChemicalRef(chemical.Id);
            return formatter.Format(producer.GetResults(chemical, aggregatedData), Smiles(chemicalRef));
        }

        public IResultProducer FindResultProducer(IEnumerable<string> path) => Document.OwnerClient.StaticProducers.Find(path);

        public IEnumerator<ChemicalRef> GetEnumerator() => _chemicals.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public override string ToString() => Caption;

        internal void SetChemicals(IEnumerable<ChemicalRef> chemicals) => _chemicals = chemicals.ToList();

        internal void AddChild(IChemicalList list) => _childLists.Add(list);

        internal void RemoveChild(IChemicalList list) => _childLists.Remove(list);

        internal void RaiseStateChanged(ListOperation operation) => StateChanged?.Invoke(this, new ListStateChangedEventArgs(this, operation));
    }
}
