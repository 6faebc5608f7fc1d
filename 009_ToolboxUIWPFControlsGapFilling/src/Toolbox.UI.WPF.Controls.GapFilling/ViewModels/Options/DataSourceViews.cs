using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.GapFilling.Services;
using Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.ViewModels;

namespace Toolbox.UI.WPF.Controls.GapFilling.ViewModels.Options
{
    /// <summary>
    /// The chemicals of a gap filling list as a tree, with the ones the user chose.
    /// </summary>
    public class ChemicalTree
    {
        /// <summary>
        /// The list is read through the delegate on each populate, so the tree follows whatever
        /// list the caller holds at that time.
        /// </summary>
        private readonly Func<IGapFillingStateList> _list;

        public ChemicalTree(Func<IGapFillingStateList> list)
        {
            _list = list;
        }

        public List<Guid> Chemicals { get; } = new List<Guid>();

        public HashSet<Guid> Selected { get; } = new HashSet<Guid>();

        /// <summary>
        /// Fills the tree with the chemicals of the list.
        /// </summary>
        public Task PopulateAsync()
        {
            // Cleared first, so calling this again does not add the chemicals twice.
            Chemicals.Clear();
            var list = _list();
            // A null list leaves the tree empty, and the selection below is then cleared as well.
            if (list != null)
            {
                Chemicals.AddRange(list.Select(c => c.Id));
            }

            // Selected ids no longer in the list are dropped: if {A, B} was selected and the list
            // is now {B, C}, the selection becomes {B}.
            Selected.IntersectWith(Chemicals);
            return Task.CompletedTask;
        }

        /// <summary>
        /// ToList hands out a copy, so later selection changes do not alter what the caller holds.
        /// </summary>
        public Task<IEnumerable<Guid>> GetSelectedCompoundsIdsAsync() => Task.FromResult<IEnumerable<Guid>>(Selected.ToList());
    }

    /// <summary>
    /// A view where a part of the modelling is set; it tells the state's parameters the user changed.
    /// </summary>
    public class ModelingControlView
    {
        /// <summary>
        /// A parameter of the state (by its path) was set to a value.
        /// </summary>
        public event Action<string, object> StateChanged = delegate { };

        /// <summary>
        /// StateChanged starts with an empty delegate, so raising it needs no null check.
        /// </summary>
        public void RaiseStateChanged(string key, object value) => StateChanged(key, value);
    }

    /// <summary>
    /// The view where the QSAR the prediction goes to is set, with its summary.
    /// </summary>
    public class DestinationQsarModelingControlView : ModelingControlView
    {
        public object DataContext { get; set; }

        /// <summary>
        /// The summary view has its own StateChanged, separate from this view's.
        /// </summary>
        public ModelingControlView DestinationQsarSummaryView { get; } = new ModelingControlView();

        /// <summary>
        /// Gets the options state read last, and the context it was read in.
        /// </summary>
        public string OptionState { get; private set; }

        public object Context { get; private set; }

        /// <summary>
        /// The state is only stored here; context defaults to null.
        /// </summary>
        public void LoadAndParseState(string optionState, object context = null)
        {
            OptionState = optionState;
            Context = context;
        }
    }

    /// <summary>
    /// The view where the data sources are chosen.
    /// </summary>
    public class DataSelectionView
    {
        public bool IsLoaded { get; private set; }

        public void Load() => IsLoaded = true;
    }

    /// <summary>
    /// Gives the drawn view a filter applies to.
    /// </summary>
    public class ChartHost
    {
        private readonly Func<ViewControl> _chart;

        public ChartHost(Func<ViewControl> chart)
        {
            _chart = chart;
        }

        public ViewControl GetChart() => _chart();
    }

    /// <summary>
    /// The data sources the server agreed to take the data from.
    /// </summary>
    public class DataSourceService
    {
        /// <summary>
        /// Starts as an empty list, so it is null only if set so.
        /// </summary>
        public IEnumerable<GfDataSourceInfo> NegotiatedDataSource { get; set; } = new List<GfDataSourceInfo>();
    }

    /// <summary>
    /// The items of the sources of queries, by their type.
    /// </summary>
    public class QuerySourceService
    {
        private readonly List<object> _items = new List<object>();

        public void Add(object item) => _items.Add(item);

        /// <summary>
        /// OfType skips items of other types and null items.
        /// </summary>
        public IEnumerable<T> GetItemsOfType<T>() => _items.OfType<T>();
    }

    /// <summary>
    /// A property of a gap filling state being edited: its value (a number or a text) and where it goes.
    /// </summary>
    public class GfStateProperty
    {
        public string Destination { get; set; }

        /// <summary>
        /// A number is recognized only by NumberValue having a value; setting it to null makes the
        /// property text.
        /// </summary>
        public bool IsNumberType => NumberValue.HasValue;

        /// <summary>
        /// A number wins over StringValue when both are set. It is written in the current culture,
        /// so 1.5 becomes "1,5" under a culture with a comma separator.
        /// </summary>
        public double? NumberValue { get; set; }

        public object StringValue { get; set; } = string.Empty;

        /// <summary>
        /// The value as the state writes it.
        /// </summary>
        public string ToStateString(GfToolState state) =>
            NumberValue.HasValue ? NumberValue.Value.ToString(System.Globalization.CultureInfo.CurrentCulture) : StringValue?.ToString();
    }

    /// <summary>
    /// The options of the QSAR methods, read from the options file.
    /// </summary>
    public class QsarOptions : IEnumerable<QsarOptionItem>
    {
        private readonly List<QsarOptionItem> _items = new List<QsarOptionItem>();

        /// <summary>
        /// Gets the options as the file holds them.
        /// </summary>
        public string OptionState { get; private set; } = string.Empty;

        public void Add(QsarOptionItem item) => _items.Add(item);

        /// <summary>
        /// Reads the options (none are kept between sessions: the defaults).
        /// </summary>
        public void LoadFromFile()
        {
            // Items are written as name=value joined by ';': a=1 and b=x give "a=1;b=x". No items
            // give an empty string.
            OptionState = string.Join(";", _items.Select(i => $"{i.Name}={i.Value}"));
        }

        public IEnumerator<QsarOptionItem> GetEnumerator() => _items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>
    /// An option of a QSAR method; it can be put back to its default.
    /// </summary>
    public class QsarOptionItem
    {
        public QsarOptionItem(string name, string defaultValue)
        {
            Name = name;
            DefaultValue = defaultValue;
            // Each option starts at its default.
            Value = defaultValue;
        }

        public string Name { get; }

        public string DefaultValue { get; }

        public string Value { get; set; }

        public void ResetLook() => Value = DefaultValue;
    }

    /// <summary>
    /// The options of the views of the gap filling tool (the filter of the states shown).
    /// </summary>
    public class GapFillingViewOptions
    {
        public int Filter { get; set; }

        /// <summary>
        /// Reads the options (none are kept between sessions: the defaults).
        /// </summary>
        public void LoadFromFile()
        {
            // The filter is always 0 after loading.
            Filter = 0;
        }
    }

    /// <summary>
    /// Something happened to a state of the gap filling tool.
    /// </summary>
    public class GapFillingStateEvent : EventArgs
    {
        public GapFillingStateEvent(GfToolState state, GapFillingEventType type)
        {
            State = state;
            Type = type;
        }

        public GfToolState State { get; }

        public GapFillingEventType Type { get; }
    }

    public enum GapFillingEventType
    {
        StateChanged
    }
}
