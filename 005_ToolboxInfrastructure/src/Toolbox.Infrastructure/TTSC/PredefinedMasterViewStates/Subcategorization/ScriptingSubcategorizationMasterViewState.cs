/*
 * Exposes two per-item query functions for scripts: a relevancy sort value and a Recommended or
 * Available label.
 */
using System.Linq;
using RENDALOR.UI.WPF.Tools.Decorators.Models;

using Toolbox.Client.Declarations.Subcategorization;
using Toolbox.General.Objects.Profiling;

namespace Toolbox.Infrastructure.TTSC.PredefinedMasterViewStates.Subcategorization
{
    /// <summary>
    /// Query related functions for scripting
    /// </summary>
    public class ScriptingSubcategorizationMasterViewState : MasterViewDecoratorState
    {
        /// <summary>
        /// Returns -1 for anything that is not a two-tier statistics container. Otherwise it
        /// returns the value of whichever sorting qualifier the collection enumerates first, so the
        /// result depends on that collection's order rather than on a named key.
        /// </summary>
        public virtual object SortByRelevancy(object arg)
        {
            TwoTierStatisticsItemContainer sContainer = arg as TwoTierStatisticsItemContainer;
            if (sContainer == null)
                return -1;

            return sContainer.SortingQualifiers.FirstOrDefault().Value;
        }

        /// <summary>
        /// Labels an item Recommended only when it is a container whose query object is
        /// subcategorization additional info; all other items, null included, are Available.
        /// </summary>
        public virtual string RecommendedItems(object arg)
        {
            TwoTierStatisticsItemContainer sContainer = arg as TwoTierStatisticsItemContainer;
            if (sContainer != null && sContainer.QueryObject is SubcategorizationAdditionalInfo)
                return "Recommended";

            return "Available";
        }
    }
}
