/*
 * Ranks subcategorization items by outcome in the first sort iteration and by analogue count in
 * the second, giving a relevancy order.
 */
using RENDALOR.UI.WPF.Tools.Decorators.Models;

namespace Toolbox.Infrastructure.TTSC.PredefinedMasterViewStates.Subcategorization
{
    public class SortByRelevancyOption : MasterViewSortOption
    {
        public SortByRelevancyOption() : base("Relevancy", null)
        {
            PRQL = 1;
        }

        /// <summary>
        /// Iteration 1 is ascending, so lower ranks come first: acceptable items get 1, other items
        /// that improve the statistic 2, used items 3, items that do not improve the statistic 4
        /// and invalid items 5. Non-containers get int.MinValue and lead the list. Validity and
        /// improvement are checked before IsUsed, so an invalid item that has been used ranks 5,
        /// not 3.
        /// </summary>
        public override object GetItemSortingQuanta(object item, int sortingIteration = 1)
        {
            TwoTierStatisticsItemContainer sContainer = item as TwoTierStatisticsItemContainer;
            switch (sortingIteration)
            {
                case 1:
                    if (sContainer == null)
                        return int.MinValue;

                    if (!sContainer.GroupingQualifiers[QualifierConstants.IsValid])
                        return 5;
                    if (!sContainer.GroupingQualifiers[QualifierConstants.ImprovesStatistics])
                        return 4;
                    if (sContainer.GroupingQualifiers[QualifierConstants.IsUsed])
                        return 3;

                    if (sContainer.GroupingQualifiers[QualifierConstants.IsAcceptable])
                        return 1;
                    if (sContainer.GroupingQualifiers[QualifierConstants.ImprovesStatistics])
                        return 2;
                    return 999;
                // This iteration is descending, so an item with more analogues comes before one
                // with fewer; for example, a count of 12 comes before 3.
                case 2:
                    return sContainer == null ? int.MinValue : sContainer.SortingQualifiers[QualifierConstants.AnaloguesCount];
                default:
                    // Any other iteration gives every item the same key, 0.
                    return 0;
            }
        }

        public override bool IsSortingIterationAscending(int iteration)
        {
            switch (iteration)
            {
                case 1:
                    return true;
                case 2:
                    return false;
                default:
                    return true;
            }
        }

        public override int GetSortingIterationsCount()
        {
            return 2;
        }
    }
}
