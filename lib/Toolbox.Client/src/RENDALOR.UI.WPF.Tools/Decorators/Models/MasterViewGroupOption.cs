using System;
using System.Collections.Generic;

namespace RENDALOR.UI.WPF.Tools.Decorators.Models
{
    /// <summary>
    /// Groups the items of a master view; an item may stand in several groups, or in none (null).
    /// </summary>
    public class MasterViewGroupOption : MasterViewOption
    {
        private readonly Func<object, IEnumerable<string>> groupsForItem;

        public MasterViewGroupOption()
        {
        }

        public MasterViewGroupOption(string name, Func<object, IEnumerable<string>> groupsForItem)
            : base(name)
        {
            this.groupsForItem = groupsForItem;
        }

        /// <summary>
        /// The groups the item belongs to.
        /// </summary>
        public virtual IEnumerable<string> GetGroupsForItem(object item)
        {
            return this.groupsForItem?.Invoke(item);
        }

        /// <summary>
        /// The value the groups are ordered by (by default the group name).
        /// </summary>
        public virtual object GetGroupSortingQuanta(string group)
        {
            return group;
        }

        /// <summary>
        /// Whether the group is shown expanded.
        /// </summary>
        public virtual bool IsGroupExpanded(string groupName)
        {
            return true;
        }
    }
}
