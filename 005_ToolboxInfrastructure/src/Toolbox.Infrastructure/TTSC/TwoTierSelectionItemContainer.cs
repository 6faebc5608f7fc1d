/*
 * Defines the item, container and event-argument types of a two-tier selection list, where items
 * are grouped under category headers. TwoTierSelectionExtendedItem adds tri-state selection,
 * expansion and brushes to the base item and raises change notifications for selection and colors.
 * ToCategory turns an item into a header for its group, and Clone copies an item.
 * TwoTierSelectionHelper reads a collection of such items back into the database sources the user
 * ticked.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.Subcategorization;
using RENDALOR.Toolbox.CS.Declarations.GapFilling;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;

namespace Toolbox.Infrastructure.TTSC
{
    public class ExtendedStatisticsItemContainer : TwoTierStatisticsItemContainer
    {
        /// <summary>
        /// Plain holder with no change notification; the constructor leaves it null until it is
        /// set.
        /// </summary>
        private GapFillingStateInformation _stateInformation;

        public ExtendedStatisticsItemContainer(IQualifiable queryObject, string category, string name, ToolboxObjectInfo toolboxObject, bool? isSelected,
            IGapFillingStateList sourceList, Dictionary<string, bool> qualifiers, Dictionary<string, int> sortingQualifiers)
            : base(queryObject, category, name, toolboxObject, isSelected, sourceList, qualifiers, sortingQualifiers)
        {
        }

        public GapFillingStateInformation StateInformation
        {
            get => _stateInformation;
            set => _stateInformation = value;
        }
    }

    public class CheckStateChangedEventArgs : System.EventArgs
    {
        /// <summary>
        /// Private setter, so the list reference is fixed at construction; the constructor stores
        /// the caller's list itself.
        /// </summary>
        public IList<ITwoTierSelectionItem> CheckedItems { get; private set; }

        public CheckStateChangedEventArgs(IList<ITwoTierSelectionItem> checkedItems)
        {
            CheckedItems = checkedItems;
        }
    }

    public class SelectedItemChangedEventArgs : System.EventArgs
    {
        public TwoTierSelectionExtendedItem SelectedItem { get; private set; }

        public SelectedItemChangedEventArgs(TwoTierSelectionExtendedItem item)
        {
            SelectedItem = item;
        }
    }

    [System.Diagnostics.DebuggerDisplay("{DebuggerDisplay,nq}")]
    public class TwoTierSelectionExtendedItem : TwoTierSelectionItem, System.ICloneable
    {
        private Brush _color;
        private Brush _backgroundColor;
        private bool? _isSelected;
        /// <summary>
        /// The debugger shows the object's Caption, falling back to ToString for items without a
        /// ToolboxObject, such as headers from ToCategory.
        /// </summary>
        private string DebuggerDisplay
        {
            get
            {
                if (ToolboxObject != null)
                    return ToolboxObject.Caption;
                else
                    return ToString();
            }
        }
        /// <summary>
        /// Nullable, so it can hold a third state besides true and false.
        /// </summary>
        public bool? IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                RaisePropertyChanged("IsSelected");
            }
        }

        private bool _isExpanded;
        public bool IsExpanded
        {
            get { return _isExpanded; }
            // Stores the value without raising PropertyChanged, unlike the selection and color
            // setters.
            set
            {
                _isExpanded = value;
            }
        }

        public Brush Color
        {
            get { return _color; }
            set
            {
                _color = value;
                RaisePropertyChanged("Color");
            }
        }

        public Brush BackgroundColor
        {
            get { return _backgroundColor; }
            set
            {
                _backgroundColor = value;
                RaisePropertyChanged("BackgroundColor");
            }
        }

        public TwoTierSelectionExtendedItem(string category, string name, ToolboxObjectInfo toolboxObject, bool? isSelected = false, bool isExpanded = true,
                string explicitOptions = null
                )
            : base(category, name, toolboxObject, explicitOptions)
        {
            // IsSelected goes through its setter, so PropertyChanged fires during construction;
            // every item starts with a Transparent background.
            IsExpanded = isExpanded;
            IsSelected = isSelected;
            BackgroundColor = System.Windows.Media.Brushes.Transparent;
        }

        public TwoTierSelectionExtendedItem ToCategory(System.Windows.Media.Brush color)
        {
            // Header item: this item's Category serves as both its category and its name, with no
            // ToolboxObject, unselected and expanded, and drawn in the given color.
            return new TwoTierSelectionExtendedItem(this.Category, this.Category, null, false, isExpanded: true)
            {
                Color = color
            };
        }

        public virtual object Clone()
        {
            // BackgroundColor is not copied, so the clone starts with the constructor's
            // Transparent; Color and SelectedSubSource are carried over by the initializer.
            return new TwoTierSelectionExtendedItem(Category, Name, ToolboxObject, IsSelected, IsExpanded, ExplicitOptions)
            {
                Color = this.Color,
                SelectedSubSource = this.SelectedSubSource,
            };
        }
    }

    public static class TwoTierSelectionHelper
    {
        /// <summary>
        /// Returns, in input order, the caption and SelectedSubSource of each item that is a
        /// TwoTierSelectionExtendedItem, is selected exactly true and is backed by a
        /// DatabaseToolboxObjectInfo.
        /// </summary>
        public static List<Toolbox.General.Substance.SelectedSource> GetSelectedDataSourcesByUser(IEnumerable<ITwoTierSelectionItem> items)
        {
            List<Toolbox.General.Substance.SelectedSource> result = new List<Toolbox.General.Substance.SelectedSource>();

            // Null or empty input gives an empty list, never null.
            if (items == null || !items.Any())
                return result;

            foreach (ITwoTierSelectionItem i in items)
            {
                TwoTierSelectionExtendedItem extendedItem = i as TwoTierSelectionExtendedItem;
                if (extendedItem != null)
                {
                    // A null third-state selection counts as not selected here.
                    if (extendedItem.IsSelected == true)
                    {
                        if (i.ToolboxObject is DatabaseToolboxObjectInfo)
                        {
                            Toolbox.General.Substance.SelectedSource sel =
                                new Toolbox.General.Substance.SelectedSource(i.ToolboxObject.Caption, i.SelectedSubSource);
                            result.Add(sel);
                        }
                    }
                }
            }
            return result;
        }
    }
}
