/*
 * Groups master-view items by category. An item's own non-empty Category wins; otherwise the group
 * comes from its toolbox object, with profilers grouped by profiler type and metabolisms as
 * documented or simulated. Items for which this returns null get no group.
 */
using System.Collections.Generic;
using RENDALOR.UI.WPF.Tools.Decorators.Models;
using Toolbox.General.Objects.Profiling;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using Toolbox.Infrastructure.Properties;
using RENDALOR.Localization;

namespace Toolbox.Infrastructure.TTSC.PredefinedMasterViewStates
{
    public class VO_Group_Category : MasterViewGroupOption
    {
        public override IEnumerable<string> GetGroupsForItem(object item)
        {
            TwoTierSelectionExtendedItem extendedItem = item as TwoTierSelectionExtendedItem;

            // "Do not account metabolism" gets no group
            if (extendedItem.Name == Lang.ResourceManager.Translate("DoNotAccountMetabolism"))
                return null;

            if (!string.IsNullOrEmpty(extendedItem.Category))
                return new[] { extendedItem.Category };

            ToolboxObjectInfo asToolboxObject = extendedItem.ToolboxObject;

            // Objects that are neither profilers nor metabolisms fall through to null, so they get
            // no group.
            if (asToolboxObject is ProfilerToolboxObjectInfo)
            {
                return new[] { EnCategoryHelper.AsString((asToolboxObject as ProfilerToolboxObjectInfo).ProfilerType) };
            }
            if (asToolboxObject is MetabolismToolboxObjectInfo)
            {
                // Observed metabolisms go to the translated Documented group; all others go to
                // Simulated.
                return new[] { (asToolboxObject as MetabolismToolboxObjectInfo).IsObserved ? Lang.ResourceManager.Translate("Simulators.Documented") : Lang.ResourceManager.Translate("Simulators.Simulated") };
            }
            return null;
        }

        /// <summary>
        /// The sort key is the group's position in _groupOrder; List.IndexOf gives -1 for a name
        /// that is not in the list.
        /// </summary>
        public override object GetGroupSortingQuanta(string @group)
        {
            return _groupOrder.IndexOf(group);
        }

        private readonly List<string> _groupOrder = new List<string>();
    }
}
