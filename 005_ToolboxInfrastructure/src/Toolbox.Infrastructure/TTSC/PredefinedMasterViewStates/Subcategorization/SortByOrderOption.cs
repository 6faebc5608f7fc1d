/*
 * Sorts subcategorization items in two iterations: first by whether the item has been used, then
 * by its order-index qualifier.
 */
using RENDALOR.UI.WPF.Tools.Decorators.Models;

namespace Toolbox.Infrastructure.TTSC.PredefinedMasterViewStates.Subcategorization
{
    public class SortByOrderOption : MasterViewSortOption
    {
        public SortByOrderOption() : base("Relevancy", null)
        {
            PRQL = 1;
        }

        /// <summary>
        /// Iteration 1 gives -1 to used items and 1 to unused ones. Because that iteration is
        /// descending, unused items (1) come before used ones (-1), and non-containers
        /// (int.MinValue) come last. Iteration 2 then orders by OrderIndex, ascending. Iterations
        /// other than 1 and 2 yield null.
        /// </summary>
        public override object GetItemSortingQuanta(object item, int sortingIteration)
        {
            TwoTierStatisticsItemContainer container = item as TwoTierStatisticsItemContainer;

            switch (sortingIteration)
            {
                case 1:
                    return container == null ? int.MinValue : (container.GroupingQualifiers[QualifierConstants.IsUsed] ? -1: 1);
                case 2:
                    return container == null ? int.MinValue : container.SortingQualifiers[QualifierConstants.OrderIndex];
                default:
                    return null;
            }
        }

        public override bool IsSortingIterationAscending(int iteration)
        {
            switch (iteration)
            {
                case 1:
                    return false;
                case 2:
                    return true;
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
