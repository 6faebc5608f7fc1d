/*
 * Item models for the two-tier selection list. TwoTierSelectionItem holds a category, name,
 * toolbox object and option string, and raises PropertyChanged for Name and SelectedSubSource.
 * TwoTierStatisticsItemContainer adds a query object, grouping and sorting qualifier maps, and a
 * weak link to its source list. Clone copies the container while sharing those references.
 */
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.Subcategorization;

namespace Toolbox.Infrastructure.TTSC
{
    public class TwoTierSelectionItem : ITwoTierSelectionItem, INotifyPropertyChanged
    {
        #region Data members

        protected string _name;
        protected string _selectedSubSource;

        #endregion/Data members

        #region Constructor

        public TwoTierSelectionItem(string category, string name, ToolboxObjectInfo toolboxObject, string explicitOptions)
        {
            Category = category;
            Name = name;
            ToolboxObject = toolboxObject;
            ExplicitOptions = explicitOptions;
        }
        #endregion/Constructor

        #region ITwoTierSelectionItem implementation

        public string Category { get; set; }
        public ToolboxObjectInfo ToolboxObject { get; set; }
        public string ExplicitOptions { get; set; }

        /// <summary>
        /// The setter raises PropertyChanged on every assignment, even when the value is unchanged,
        /// including the assignment made by the constructor.
        /// </summary>
        public virtual string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
                PropertyChanged(this, new PropertyChangedEventArgs(nameof(Name)));
            }
        }
        public string SelectedSubSource
        {
            get => _selectedSubSource;

            set
            {
                // Unlike Name, this fires only when the value differs by string equality, so
                // assigning the same text raises nothing.
                if (_selectedSubSource != value)
                {
                    _selectedSubSource = value;
                    PropertyChanged(this, new PropertyChangedEventArgs(nameof(SelectedSubSource)));
                }
            }
        }

        #endregion/ITwoTierSelectionItem implementation

        #region Additional functionalities

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion/Additional functionalities

        /// <summary>
        /// The event starts with an empty handler, so every raise site can call it without a null
        /// check; outside code can only add or remove handlers and cannot remove this anonymous
        /// one.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = (c, e) => { };
    }

    public class TwoTierStatisticsItemContainer : TwoTierSelectionExtendedItem
    {
        private IQualifiable _queryObject;
        private Dictionary<string, int> _sortingQualifiers;
        private Dictionary<string, bool> _groupingQualifiers;
        /// <summary>
        /// Holds the source list weakly so this item does not keep it alive; SourceList returns
        /// null once the list has been collected.
        /// </summary>
        private WeakReference<IGapFillingStateList> _weakSourceList;

        public TwoTierStatisticsItemContainer(IQualifiable queryObject, string category, string name,
           ToolboxObjectInfo toolboxObject, bool? isSelected, IGapFillingStateList sourceList,
            Dictionary<string, bool> qualifiers, Dictionary<string, int> sortingQualifiers) : base(category, name, toolboxObject, isSelected, true)
        {
            QueryObject = queryObject;
            WeakSourceList = new WeakReference<IGapFillingStateList>(sourceList);
            Name = name;
            GroupingQualifiers = qualifiers;
            SortingQualifiers = sortingQualifiers;
        }

        public IQualifiable QueryObject
        {
            get => _queryObject; set
            {
                _queryObject = value;
            }
        }
        public Dictionary<string, int> SortingQualifiers { get => _sortingQualifiers; set => _sortingQualifiers = value; }
        public Dictionary<string, bool> GroupingQualifiers { get => _groupingQualifiers; set => _groupingQualifiers = value; }
        public WeakReference<IGapFillingStateList> WeakSourceList { get => _weakSourceList; set => _weakSourceList = value; }

        public IGapFillingStateList SourceList
        {
            get
            {
                if (!WeakSourceList.TryGetTarget(out IGapFillingStateList sourceList))
                    return null;

                return sourceList;
            }

            // The setter retargets the existing weak reference, so the new list is not strongly
            // held either.
            set => WeakSourceList.SetTarget(value);
        }

        public bool IsRelevantForWorkflow { get; set; }

        public override object Clone()
        {
            // The target may already be gone, in which case the clone's weak reference points to
            // null. The query object and both qualifier dictionaries are passed as the same
            // instances, so changes to them show in both copies.
            _ = WeakSourceList.TryGetTarget(out IGapFillingStateList sourceList);
            return new TwoTierStatisticsItemContainer(QueryObject, Category, Name, ToolboxObject, IsSelected, sourceList,
                GroupingQualifiers, SortingQualifiers)
            {
                IsRelevantForWorkflow = IsRelevantForWorkflow,
                SelectedSubSource = SelectedSubSource,
            };
        }

        public override string ToString()
        {
            // The display text comes from the query object, not from Name.
            return QueryObject.ToString();
        }
    }
}
