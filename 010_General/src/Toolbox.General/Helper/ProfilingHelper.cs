using System.Collections.Generic;
using Toolbox.General.Objects;
using Toolbox.General.Objects.Profiling;

namespace Toolbox.General.Helper
{
    /// <summary>Extensions for profiling API.</summary>
    public static class ProfilingHelper
    {
        /// <summary>Sorts a list of categories in a profile evaluation. Priority order has
        /// the parametrization profilers, specific sorting profilers and then all remaining is
        /// sorted alphabetically (invariant culture comparison).</summary>
        /// <param name="categories">List to be sorted.</param>
        public static void SortCategories(this IProfilerToolboxObjectInfo profiler, List<string> categories)
        {
            // List.Sort is not stable, so categories that compare equal may end up in any order.
            categories.Sort(
                (a, b) =>
                {
                    return CompareStrings(profiler, a, b);
                });
        }

        /// <summary>Compares two profile names/categories.</summary>
        public static int CompareStrings(this IProfilerToolboxObjectInfo profiler, string r1, string r2)
        {
            // With ordered categories the profiler's own index decides alone, and the
            // counter-profile rule below is not applied.
            if (profiler.ProfilerFlags.HasFlag(ToolboxProfilingFlags.OrderedCategories))
            {
                int index1 = profiler.IndexOfCategory(r1);
                int index2 = profiler.IndexOfCategory(r2);
                return index1.CompareTo(index2);
            }
            // The counter profile always sorts after every other category and compares equal only
            // to itself.
            if (profiler.CounterProfile == r1)
            {
                return profiler.CounterProfile == r2 ? 0 : 1;
            }
            if (profiler.CounterProfile == r2)
            {
                return -1;
            }
            // Invariant culture, case-sensitive comparison for all remaining categories.
            return string.Compare(r1, r2, global::System.StringComparison.InvariantCulture);
        }
    }
}
