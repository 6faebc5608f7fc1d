using System;

namespace RENDALOR.UI.WPF.Tools.Decorators.Models
{
    /// <summary>
    /// Sorts the items of a master view in one or more iterations (1-based: the first iteration is
    /// the main key, the next ones break its ties).
    /// </summary>
    public class MasterViewSortOption : MasterViewOption
    {
        private readonly Func<object, int, object> itemSortingQuanta;

        public MasterViewSortOption()
        {
        }

        public MasterViewSortOption(string name, Func<object, int, object> itemSortingQuanta)
            : base(name)
        {
            this.itemSortingQuanta = itemSortingQuanta;
        }

        /// <summary>
        /// The value the item is sorted by in the given iteration.
        /// </summary>
        public virtual object GetItemSortingQuanta(object item, int sortingIteration = 1)
        {
            return this.itemSortingQuanta?.Invoke(item, sortingIteration);
        }

        public virtual bool IsSortingIterationAscending(int iteration)
        {
            return true;
        }

        public virtual int GetSortingIterationsCount()
        {
            return 1;
        }
    }
}
