/*
 * Wraps a document's chemical list so it can sit in the document's tree as a gap filling list
 * while also holding the state a gap filling session produced. Nearly every list member forwards
 * to the wrapped list, including StateChanged subscriptions and the IsSelected and IsExpanded
 * flags, so the tree treats it like that list. The session's results come in through Apply. Apply
 * fills StateInformation, may set the Y unit on the entry options, rebuilds the user statistics,
 * puts a new GfStateData first in AllStates and replaces GfView. UnitSelectionChanged later edits
 * the descriptor XML of that newest state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using RENDALOR.Toolbox.CS.Declarations.GapFilling;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Options;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Outcome;
using RENDALOR.Toolbox.CS.Declarations.ListCreateOptions;
using Toolbox.General.Data;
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
        /// <summary>
        /// Every forwarded member reads this list, and Clone passes the same instance on, so clones
        /// share it.
        /// </summary>
        private readonly IChemicalList _list;
        /// <summary>
        /// Kept newest first: Apply inserts at index 0, and UnitSelectionChanged reads the first
        /// element.
        /// </summary>
        private readonly List<GfStateData> _states = new List<GfStateData>();
        private IReadOnlyList<GfStateView> _gfView;
        private string _runningTaskName;

        /// <summary>
        /// StateInformation is created fresh here and receives the same entry options instance as
        /// StateEntryOption.
        /// </summary>
        public GapFillingStateList(IChemicalList list, GfTargetChemical target, GFStateEntryOptions entryOptions, IGapFillingSession session)
        {
            _list = list;
            TargetChemical = target;
            StateEntryOption = entryOptions;
            ActiveGapFillingSession = session;
            StateInformation = new GapFillingStateInformation { StateEntryOption = entryOptions };
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Handlers are attached to the wrapped list's event, so they fire when that list raises
        /// it; this class never raises StateChanged itself.
        /// </summary>
        public event EventHandler<ListStateChangedEventArgs> StateChanged
        {
            add => _list.StateChanged += value;
            remove => _list.StateChanged -= value;
        }

        public IGapFillingSession ActiveGapFillingSession { get; }

        /// <summary>
        /// Gets the document's list that the state list stands for in the document's tree.
        /// </summary>
        internal IChemicalList List => _list;

        public GfTargetChemical TargetChemical { get; }

        public GFStateEntryOptions StateEntryOption { get; }

        public GapFillingStateInformation StateInformation { get; }

        public IReadOnlyList<GfStateView> GfView
        {
            get => _gfView;
            // Every set raises PropertyChanged, even when the value is unchanged.
            set { _gfView = value; OnPropertyChanged(nameof(GfView)); }
        }

        public string RunningTaskName
        {
            get => _runningTaskName;
            // Only code in this assembly can set it, and each set notifies listeners.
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

        /// <summary>
        /// Seen through IChemicalList, TargetChemical is the wrapped list's chemical; the public
        /// TargetChemical is the GfTargetChemical given to the constructor.
        /// </summary>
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
        /// Gets the list's caption with the state's prediction, once there is one.
        /// </summary>
        public string GapStateCaption => StateInformation.HasPrediction ? $"{Caption} ({StateInformation.Prediction})" : Caption;

        public bool IsChildOf(IChemicalList list) => _list.IsChildOf(list);

        public int GetLeafChemicalsCount() => _list.GetLeafChemicalsCount();

        public IChemicalList Copy() => _list.Copy();

        public bool UISelectChemicals(out IReadOnlyList<ChemicalRef> chemicals) => _list.UISelectChemicals(out chemicals);

        public uint GetMissingStructureCount() => _list.GetMissingStructureCount();

        /// <summary>
        /// Scans the wrapped list in order and returns null when no chemical has the id.
        /// </summary>
        public ChemicalRef GetChemicalById(Guid id) => _list.FirstOrDefault(c => c.Id == id);

        public int IndexOfChemId(Guid id)
        {
            var chemical = GetChemicalById(id);
            // Gives -1 for an unknown id; otherwise the index comes from the wrapped list.
            return chemical == null ? -1 : _list.IndexOfChem(chemical);
        }

        public string Name { get; set; }

        public DataAggregationType DataAggregationType
        {
            // The value lives in StateInformation, so it stays with the other state data.
            get => StateInformation.DataAggregationType;
            set => StateInformation.DataAggregationType = value;
        }

        public EndpointSummaryOptions EndpointSummaryOptions { get; } = new EndpointSummaryOptions();

        public IReadOnlyCollection<AvailableParameterList> AvailableParameterLists { get; } = new List<AvailableParameterList>();

        public IReadOnlyList<GfStateData> AllStates => _states;

        public GfUserStatistics UserStatistics { get; } = new GfUserStatistics();

        public void UnitSelectionChanged(int descriptorIndex, int unitIndex)
        {
            // Reads only the newest state. Without any state, or with a descriptor index outside
            // the range, nothing changes.
            var descriptors = _states.FirstOrDefault()?.Descriptors.DescriptorMetaDataImplementations;
            if (descriptors == null || descriptorIndex < 0 || descriptorIndex >= descriptors.Count)
            {
                return;
            }

            // Collects all UNIT children and writes the chosen one's text into the first UNIT
            // element. With units "mg/L" and "g/L" and unitIndex 1, the first becomes "g/L". An
            // out-of-range unitIndex leaves the XML unchanged.
            var units = descriptors[descriptorIndex].XmlNode.Elements(PredefinedXmlNodes.UNIT).ToList();
            if (unitIndex >= 0 && unitIndex < units.Count)
            {
                descriptors[descriptorIndex].XmlNode.SetElementValue(PredefinedXmlNodes.UNIT, units[unitIndex].Value);
            }
        }

        public Task<Tuple<IReadOnlyList<SubcategorizationOptionsItem>, SubcategorizationOptionsItem>> GFPGetSubCategorisationsAsync()
        {
            // Completes at once: the list holds only the session's active subcategory item, or
            // nothing when there is none, and that item is also returned as the selection.
            var active = ActiveGapFillingSession.ActiveSubCategoryItem;
            IReadOnlyList<SubcategorizationOptionsItem> all = active == null ? new List<SubcategorizationOptionsItem>() : new List<SubcategorizationOptionsItem> { active };
            return Task.FromResult(Tuple.Create(all, active));
        }

        public ToolboxUiState ToUiState() => new ToolboxUiState(Document, this, ActiveGapFillingSession.EntryPertinenceRecord(this), null);

        /// <summary>
        /// The clone shares the wrapped list and the session, gets cloned entry options and the
        /// same Name, and starts with empty states, no view and fresh StateInformation.
        /// </summary>
        public IGapFillingStateList Clone() =>
            new GapFillingStateList(_list, TargetChemical, (GFStateEntryOptions)StateEntryOption.Clone(), ActiveGapFillingSession) { Name = Name };

        public IEnumerator<ChemicalRef> GetEnumerator() => _list.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public override string ToString() => Caption;

        /// <summary>
        /// Takes the state the session made.
        /// </summary>
        internal void Apply(SessionGapFillingStateResult state)
        {
            // These results are copied across by reference, with no conversion.
            StateInformation.Prediction = state.Prediction;
            StateInformation.RemainingDataIds = state.RemainingDataIds;
            StateInformation.XYCorrelation = state.XYCorrelation;
            StateInformation.StatisticsNames = state.StatisticsNames;
            StateInformation.StatisticsValues = state.StatisticsValues;
            // The Y unit is filled in only when Y data options exist, carry no unit yet, and the
            // view's Y axis names one. The name is resolved in the default unit family group; an
            // existing unit is kept.
            if (StateEntryOption.YDataOptions?.DataOptions != null && StateEntryOption.YDataOptions.Unit == null && !string.IsNullOrEmpty(state.View?.YAxis.ScaleOrUnit))
            {
                StateEntryOption.YDataOptions.DataOptions.Unit = RENDALOR.UoM.FamilyGroup.Default.Unit(state.View.YAxis.ScaleOrUnit);
            }

            StateInformation.SpearmanCorrelations = state.SpearmanCorrelations;
            StateInformation.ModelChemicalGuids = state.ModelChemicalIds;
            // Variability reads all points of the view, including those without an X value.
            StateInformation.AnalogueChemicalsVariability = Variability(state);
            // Stored as text: 12 remaining ids give "12".
            StateInformation.DataCount = state.RemainingDataIds.Count.ToString();
            // A model can be built only when there is a prediction, and PredictionData is marked
            // undefined in exactly the other case.
            StateInformation.CanBuildModel = state.Prediction.HasValue;
            StateInformation.PredictionData = new PredictionData { IsUndefined = !state.Prediction.HasValue };

            // Points without X are dropped here; a missing view gives an empty list.
            var points = state.View?.DataSeries.SelectMany(s => s.Points).Where(p => p.X.HasValue).ToList() ?? new List<GfStateViewDataPoint>();
            // Cleared before adding one row, so the statistics hold only the X values of the
            // latest state.
            UserStatistics.Descriptors.Clear();
            UserStatistics.Descriptors.Add(points.Select(p => p.X.Value).ToList());
            var stateData = new GfStateData();
            // Adds one metadata entry per X descriptor, in the entry options' order. Each is XML
            // with the name and the unit text, using an empty string when there is no unit.
            foreach (var descriptor in StateEntryOption.XDescriptors)
            {
                stateData.Descriptors.DescriptorMetaDataImplementations.Add(new DescriptorMetaData(
                    new XElement("Descriptor", new XElement(PredefinedXmlNodes.NAME, descriptor.Item1.Name),
                        new XElement(PredefinedXmlNodes.UNIT, descriptor.Item1.Unit?.Unit ?? string.Empty)), "<Quantities />"));
            }

            // Each chemical id is added once, in order of first appearance.
            stateData.Structures.ChemicalIdentifiers.AddRange(points.Select(p => p.ChemId).Distinct().Select(id => new CompoundIdentity(id.ToString())));
            // Inserting at index 0 keeps the newest state first.
            _states.Insert(0, stateData);
            // Setting GfView notifies listeners. A null View gives a list that holds one null.
            GfView = new List<GfStateView> { state.View };
        }

        /// <summary>
        /// The lowest and highest descriptor and endpoint values of the state's points.
        /// </summary>
        private AnalogueChemicalsVariability Variability(SessionGapFillingStateResult state)
        {
            var points = state.View?.DataSeries.SelectMany(s => s.Points).ToList() ?? new List<GfStateViewDataPoint>();
            var result = new AnalogueChemicalsVariability();
            // Without a view or points the result keeps its defaults.
            if (points.Count == 0)
            {
                return result;
            }

            // Min and Max over nullable values skip nulls: X values 1.5, null and 4 give (1.5, 4),
            // and only nulls give (null, null).
            var x = Tuple.Create(points.Min(p => p.X), points.Max(p => p.X));
            // Only the first X descriptor receives the range, keyed by its name. With no
            // descriptors RawXData stays unchanged.
            foreach (var descriptor in StateEntryOption.XDescriptors.Take(1))
            {
                result.RawXData[descriptor.Item1.Name] = x;
            }

            // The Y range is found the same way as the X range.
            result.RawYData = Tuple.Create(points.Min(p => p.Y), points.Max(p => p.Y));
            return result;
        }

        /// <summary>
        /// With no subscribers the null-conditional call does nothing; otherwise handlers run
        /// synchronously on the caller's thread.
        /// </summary>
        private void OnPropertyChanged(string propertyName) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
