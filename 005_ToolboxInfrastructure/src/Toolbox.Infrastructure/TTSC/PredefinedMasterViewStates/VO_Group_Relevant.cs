/*
 * Groups master-view items by workflow relevancy, delegating group names and group order to a
 * ViewByRelevancyCore created for the given state and mode. Two switches adjust the result:
 * HideUnclassified collapses the unclassified group, and DoNotGroupNoMetabolism leaves the
 * translated no-metabolism entry out of every group. Activation and deactivation set the core's
 * IsActive flag to match the option's state.
 */
using RENDALOR.Localization;
using RENDALOR.UI.WPF.Tools.Decorators.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Toolbox.Infrastructure.Properties;
using Toolbox.Infrastructure.TTSC.PredefinedMasterViewStates.Subcategorization;

namespace Toolbox.Infrastructure.TTSC.PredefinedMasterViewStates
{
    /// <summary>
    /// Grouping of the master view based on the relevancy to a workflow.
    /// </summary>
    public class VO_Group_Relevant : MasterViewGroupOption
    {
        private readonly ViewByRelevancyCore _QualifierViewByRelevancyCore;

        public bool HideUnclassified { get; set; }

        public bool DoNotGroupNoMetabolism { get; set; }

        /// <summary>
        /// With HideUnclassified false, every group is expanded. With it true, only the group whose
        /// name equals the localized Unclassified text starts collapsed.
        /// </summary>
        public override bool IsGroupExpanded(string groupName)
        {
            return !HideUnclassified || groupName != GroupTypes.Unclassified.ToLocalizedString();
        }

        public VO_Group_Relevant()
        {
        }

        public VO_Group_Relevant(MasterViewDecoratorState state, ViewByRelevancyMode mode)
            : base(ViewByRelevancyCore.GetOptionName(mode), null)
        {
            _QualifierViewByRelevancyCore = new ViewByRelevancyCore(state, mode, (action, activatedByUser) => action(activatedByUser));
        }
        /// <summary>
        /// Unlike the colour option, this waits for the base activation to finish before marking
        /// the core active and activating it.
        /// </summary>
        public override async Task OnActivated(bool activatedByUser)
        {
            await base.OnActivated(activatedByUser);

            _QualifierViewByRelevancyCore.IsActive = true;

            await _QualifierViewByRelevancyCore.OnActivated(activatedByUser);
        }

        /// <summary>
        /// The core is marked inactive only after the base deactivation has run.
        /// </summary>
        public override void OnDeactivated()
        {
            base.OnDeactivated();

            _QualifierViewByRelevancyCore.IsActive = false;
        }

        public override IEnumerable<string> GetGroupsForItem(object item)
        {
            if (DoNotGroupNoMetabolism)
            {
                // Returning null puts the entry in no group. Without the switch, the entry goes
                // through the core like any other item.
                if (item is TwoTierSelectionExtendedItem extendedItem && extendedItem.Name == Lang.ResourceManager.Translate("DoNotAccountMetabolism"))
                    return null;
            }
            return _QualifierViewByRelevancyCore.GetGroupsForItem(item);
        }

        public override object GetGroupSortingQuanta(string group)
        {
            return _QualifierViewByRelevancyCore.GetGroupSortingQuanta(group);
        }
    }

}
