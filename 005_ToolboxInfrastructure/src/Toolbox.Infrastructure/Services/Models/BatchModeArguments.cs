/*
 * Holds an index range, a flag for whether child lists are deleted, and a settable chemical list
 * for a batch run. MakeValid clamps the range into given bounds, and ChemicalsCount derives the
 * inclusive size of the range.
 */
using System;
using Toolbox.Client.Declarations;

namespace Toolbox.Infrastructure.Services.Models
{
    public class BatchModeArguments
    {
        public BatchModeArguments(int fromIndex, int toIndex, bool deleteChildLists)
        {
            FromIndex = fromIndex;
            ToIndex = toIndex;
            DeleteChildLists = deleteChildLists;
        }

        public int FromIndex { get; private set; }
        public int ToIndex { get; private set; }

        public IChemicalList ChemList { get; set; }
        public bool DeleteChildLists { get; set; }
        /// <summary>
        /// The count includes both ends and ignores their order: 3 to 7 and 7 to 3 both give 5.
        /// </summary>
        public int ChemicalsCount {
            get {
                return Math.Abs(this.ToIndex - this.FromIndex) + 1;
            }
        }

        /// <summary>
        /// An out-of-bounds start falls back to min; an end below zero, above max or before the
        /// start becomes max. For example, with bounds 0 and 9, start 5 and end 2 become 5 and 9.
        /// </summary>
        public void MakeValid(int min, int max)
        {
            
            if (this.FromIndex < min || this.FromIndex > max)
                this.FromIndex = min;
            if (this.ToIndex < 0 || this.ToIndex > max)
                this.ToIndex = max;
            if (this.FromIndex > this.ToIndex)
                this.ToIndex = max;
            if (this.ToIndex < this.FromIndex)
                this.ToIndex = max;

            if (this.ToIndex > max)
                this.ToIndex = max;
        }
    }
}
