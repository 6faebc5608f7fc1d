/*
 * Splits master-view items into a primary and a secondary group by their IsPrimary qualifier.
 * Anything that is not a two-tier statistics container lands in the unclassified group, which
 * starts collapsed.
 */
using System.Collections.Generic;
using RENDALOR.UI.WPF.Tools.Decorators.Models;

namespace Toolbox.Infrastructure.TTSC.PredefinedMasterViewStates.Subcategorization
{
    public class GroupByPriorityOption : MasterViewGroupOption
    {
        /// <summary>
        /// Matches by localized display text, so it relies on GetGroupsForItem producing its names
        /// through the same ToLocalizedString call.
        /// </summary>
        public override bool IsGroupExpanded(string groupName)
        {
            return groupName != GroupTypes.Unclassified.ToLocalizedString();
        }
        public override IEnumerable<string> GetGroupsForItem(object item)
        {
            TwoTierStatisticsItemContainer sContainer = item as TwoTierStatisticsItemContainer;

            if (sContainer == null) return new[] { GroupTypes.Unclassified.ToLocalizedString() };

            return new[] { sContainer.GroupingQualifiers[QualifierConstants.IsPrimary] 
                ? GroupTypes.Primary.ToLocalizedString() 
                : GroupTypes.Secondary.ToLocalizedString()};
        }

        public GroupByPriorityOption()
            : base("Priority", null)
        {
            PRQL = 1;
        }
    }
}
