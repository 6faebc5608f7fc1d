using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using RENDALOR.Toolbox.CS.Declarations.GapFilling;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.EntryOptions;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Views;
using RENDALOR.Toolbox.CS.Declarations.Results;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.GapFilling;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.DataStructures;
using Toolbox.Client.Declarations.Events;
using Toolbox.Client.Declarations.GapFilling;
using Toolbox.General.ChemicalList;

namespace Toolbox.Client
{
    /// <summary>
    /// The gap filling list of a document: the document's list of the category's chemicals, with the state
    /// that its session made last.
    /// </summary>
    public class GapFillingStateList : IGapFillingStateList
    {
        private readonly IChemicalList _list;
        private IReadOnlyList<GfStateView> _gfView;
        private string _runningTaskName;

        public GapFillingStateList(IChemicalList list, GfTargetChemical target, GFStateEntryOptions entryOptions, IGapFillingSession session)
        {
            _list = list;
            TargetChemical = target;
            StateEntryOption = entryOptions;
            ActiveGapFillingSession = session;
            StateInformation = new GapFillingStateInformation { StateEntryOption = entryOptions };
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler<ListStateChangedEventArgs> StateChanged
        {
            add => _list.StateChanged += value;
            remove => _list.StateChanged -= value;
        }

        public IGapFillingSession ActiveGapFillingSession { get; }

        public GfTargetChemical TargetChemical { get; }

        public GFStateEntryOptions StateEntryOption { get; }

        public GapFillingStateInformation StateInformation { get; }

        public IReadOnlyList<GfStateView> GfView
        {
            get => _gfView;
            set { _gfView = value; OnPropertyChanged(nameof(GfView)); }
        }

        public string RunningTaskName
        {
            get => _runningTaskName;
            internal set { _runningTaskName = value; OnPropertyChanged(nameof(RunningTaskName)); }
        }

        public int Id => _list.Id;

        public string Caption => _list.Caption;

        public ChemListType ListType => _list.ListType;

        public IChemicalList Parent => _list.Parent;

        public IDocument Document => _list.Document;

        public IReadOnlyList<IChemicalList> ChildLists => _list.ChildLists;

        public bool IsTaskRunning => _list.IsTaskRunning;

        public ITargetEndpoint TargetEndpoint => _list.TargetEndpoint;

        public int Count => _list.Count;

        public string Smiles(ChemicalRef chemical) => _list.Smiles(chemical);

        public string GetTextResult(IResultProducer producer, IChemical chemical, bool aggregatedData = false, IResultFormatter formatter = null) =>
            _list.GetTextResult(producer, chemical, aggregatedData, formatter);

        public ChemicalRef this[int index] => _list[index];

        public IChemical Chemical(int index) => _list.Chemical(index);

        public int IndexOfChem(ChemicalRef chemical) => _list.IndexOfChem(chemical);

        IChemical IChemicalList.TargetChemical => _list.TargetChemical;

        public bool IsBusy => _list.IsBusy;

        public IReadOnlyList<IResultProducer> RootProducers => _list.RootProducers;

        public ISet<IResultProducer> HiddenNodes => _list.HiddenNodes;

        public ICasProducer CasProducer => _list.CasProducer;

        public ListStatistics Statistics => _list.Statistics;

        public IReadOnlyCollection<ClientHelpBit> HelpBits => _list.HelpBits;

        public IResultProducer FindResultProducer(IEnumerable<string> path) => _list.FindResultProducer(path);

        public bool IsSelected
        {
            get => _list.IsSelected;
            set => _list.IsSelected = value;
        }

        public bool IsExpanded
        {
            get => _list.IsExpanded;
            set => _list.IsExpanded = value;
        }

        public bool IsOrphan => _list.IsOrphan;

        public IResultProducer ChemicalNameProducer => _list.ChemicalNameProducer;

        public IResultProducer SmilesProducer => _list.SmilesProducer;

        public IResultProducer QaCasSmilesRelationProducer => _list.QaCasSmilesRelationProducer;

        /// <summary>
        /// The list's caption with the state's prediction, once there is one
        /// </summary>
        public string GapStateCaption => StateInformation.HasPrediction ? $"{Caption} ({StateInformation.Prediction})" : Caption;

        public bool IsChildOf(IChemicalList list) => _list.IsChildOf(list);

        public int GetLeafChemicalsCount() => _list.GetLeafChemicalsCount();

        public IChemicalList Copy() => _list.Copy();

        public bool UISelectChemicals(out IReadOnlyList<ChemicalRef> chemicals) => _list.UISelectChemicals(out chemicals);

        public uint GetMissingStructureCount() => _list.GetMissingStructureCount();

        public ChemicalRef GetChemicalById(Guid id) => _list.FirstOrDefault(c => c.Id == id);

        public IEnumerator<ChemicalRef> GetEnumerator() => _list.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public override string ToString() => Caption;

        /// <summary>
        /// Takes the state the session made
        /// </summary>
        internal void Apply(SessionGapFillingStateResult state)
        {
            StateInformation.Prediction = state.Prediction;
            StateInformation.RemainingDataIds = state.RemainingDataIds;
            StateInformation.XYCorrelation = state.XYCorrelation;
            StateInformation.StatisticsNames = state.StatisticsNames;
            StateInformation.StatisticsValues = state.StatisticsValues;
            GfView = new List<GfStateView> { state.View };
        }

        private void OnPropertyChanged(string propertyName) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
