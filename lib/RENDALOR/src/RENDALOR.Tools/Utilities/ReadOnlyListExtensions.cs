using System.Collections.Generic;

namespace RENDALOR.Tools.Utilities
{
    public static class ReadOnlyListExtensions
    {
        /// <summary>Index of the first item equal to <paramref name="item"/> by <paramref name="comparer"/>, -1 if none.</summary>
        public static int IndexOfItem(this IReadOnlyList<string> list, string item, IEqualityComparer<string> comparer)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (comparer.Equals(list[i], item))
                {
                    return i;
                }
            }

            return -1;
        }
    }
}
