/*
 * Sets up the profiles master view for subcategorization. The constructor argument picks one of
 * the two subcategorization sort options, and items are highlighted by outcome. Each chosen option
 * is added to its list and also made the current one.
 */
using RENDALOR.UI.WPF.Tools.Decorators.Models;
using Toolbox.General.Objects.Profiling;

namespace Toolbox.Infrastructure.TTSC.PredefinedMasterViewStates.Profilers
{
    public class SubcategorizationProfilesViewState : PredefinedProfilesMasterViewState
    {
        /// <param name="sortType">0: sort by relevancy, otherwise by the order of use.</param>
        public SubcategorizationProfilesViewState(int sortType)
        {
            MasterViewSortOption sortOption = sortType == 0 ? new Subcategorization.SortByRelevancyOption() : new Subcategorization.SortByOrderOption();
            SortingOptions.Add(sortOption);
            CurrentSortingOption = sortOption;

            var outcomeOption = new HighlightProfilesByOutcomeOption();
            HighlightingOptions.Add(outcomeOption);
            CurrentHighlightingOption = outcomeOption;
        }

        /// <summary>
        /// Accepts only two-tier statistics containers that report themselves relevant for the
        /// workflow; any other object is rejected.
        /// </summary>
        private bool FilterRelevantOnly(object item)
        {
            return item is TwoTierStatisticsItemContainer sContainer && sContainer.IsRelevantForWorkflow;
        }
    }
}
