/*
 * Keeps one list of two-tier items, taken once at construction, and exposes its selection state
 * through delegates and two events. The selection delegates all read that shared list, so they see
 * later changes to the items. When an item reports an IsSelected change, CheckStateChanged carries
 * the full current selection. When the tree's selection changes, setting SelectedItem raises
 * SelectedItemChanged. CloneModel builds a second model over a fresh item list and carries over
 * the display settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using RENDALOR.UI.WPF.Tools.Decorators.Models;
using Toolbox.Infrastructure.TTSC;

namespace Toolbox.UI.WPF.Controls.TwoTierSelection.Model
{
    /// <summary>
    /// The items of a two-tier selection (categories, and the items under each) with their check and selection state.
    /// </summary>
    public class TwoTierSelectionModel : ITwoTierSelection
    {
        /// <summary>
        /// Only items present here at construction get the IsSelected subscription below.
        /// </summary>
        private readonly List<TwoTierSelectionExtendedItem> _items;
        private TwoTierSelectionExtendedItem _selectedItem;

        /// <param name="getItems">Gives the items</param>
        /// <param name="firstTierCheckbox">Whether the categories have check boxes that check their items</param>
        public TwoTierSelectionModel(Func<List<TwoTierSelectionExtendedItem>> getItems, bool firstTierCheckbox)
        {
            _items = getItems();
            FirstTierCheckbox = firstTierCheckbox;
            SecondTierCheckbox = true;
            // Only items whose IsSelected is true count as selected.
            GetSelectedItems = () => _items.Where(i => i.IsSelected == true).Cast<ITwoTierSelectionItem>().ToList();
            // Items without a ToolboxObject are skipped, so this can return fewer entries than
            // GetSelectedItems.
            GetSelectedObjects = () => _items.Where(i => i.IsSelected == true && i.ToolboxObject != null).Select(i => i.ToolboxObject).ToList();
            // Always reports success, whatever the names.
            SetSelectedItems = names =>
            {
                SelectItems(names);
                return true;
            };
            foreach (var item in _items)
            {
                // Each handler rebuilds the whole selection. SelectItems can therefore raise
                // CheckStateChanged once for every item it changes.
                item.PropertyChanged += (s, e) =>
                {
                    if (e.PropertyName == nameof(TwoTierSelectionExtendedItem.IsSelected))
                    {
                        CheckStateChanged?.Invoke(this, new CheckStateChangedEventArgs(GetSelectedItems()));
                    }
                };
            }
        }

        public string Caption { get; set; }

        public bool IsCheckable { get; set; }

        public bool ShowButtonsPanel { get; set; }

        public bool FirstTierCheckbox { get; set; }

        public bool SecondTierCheckbox { get; set; }

        public bool WorkWithExplicitOptions => false;

        public TwoTierSelectionExtendedItem SelectedItem
        {
            get => _selectedItem;
            // Raises the event on every set, even when the value is unchanged.
            set
            {
                _selectedItem = value;
                RaiseSelectedItemChanged(value);
            }
        }

        public event EventHandler<CheckStateChangedEventArgs> CheckStateChanged;

        public event EventHandler<SelectedItemChangedEventArgs> SelectedItemChanged;

        public Func<List<ITwoTierSelectionItem>> GetSelectedItems { get; set; }

        public Func<List<ToolboxObjectInfo>> GetSelectedObjects { get; set; }

        public Func<IEnumerable<string>, bool> SetSelectedItems { get; set; }

        public Func<string, TwoTierSelectionExtendedItem> CreateGroupNodeDelegate { get; set; }

        public MasterViewDecoratorState MasterViewState { get; set; } = new MasterViewDecoratorState();

        /// <summary>
        /// Returns the live list, not a copy.
        /// </summary>
        public List<TwoTierSelectionExtendedItem> GetItems() => _items;

        public Tuple<List<TwoTierSelectionExtendedItem>, ITwoTierSelection> CloneModel(Func<List<TwoTierSelectionExtendedItem>> getItems)
        {
            // getItems is called once, and the same list both backs the new model and is returned.
            // The caller can therefore reach the clone's items.
            var items = getItems();
            // Settings are copied across, but the current SelectedItem is not. MasterViewState is
            // shared by assignment.
            var model = new TwoTierSelectionModel(() => items, FirstTierCheckbox)
            {
                Caption = Caption,
                IsCheckable = IsCheckable,
                ShowButtonsPanel = ShowButtonsPanel,
                SecondTierCheckbox = SecondTierCheckbox,
                MasterViewState = MasterViewState
            };
            return Tuple.Create(items, (ITwoTierSelection)model);
        }

        /// <summary>
        /// Checks the items named (as "category/name"), unchecks the others.
        /// </summary>
        public void SelectItems(IEnumerable<string> encodedNames)
        {
            // Duplicate names collapse, and a null sequence throws.
            var names = new HashSet<string>(encodedNames);
            foreach (var item in _items)
            {
                // Example: an item with Category "Physchem" and Name "LogP" is checked only if
                // "Physchem/LogP" is among the names. Every other item is unchecked.
                item.IsSelected = names.Contains($"{item.Category}/{item.Name}");
            }
        }

        /// <summary>
        /// Public so callers can re-announce an item without setting SelectedItem.
        /// </summary>
        public void RaiseSelectedItemChanged(TwoTierSelectionExtendedItem item)
        {
            SelectedItemChanged?.Invoke(this, new SelectedItemChangedEventArgs(item));
        }
    }
}
