/*
 * Turns " >> "-separated category paths into shorter labels and filters lists of paths by level.
 * RemoveLessInformativeHierarchy and PrepareLessInformativeHierarchyStrippedDown both map each
 * full path to its shortest trailing run of levels that no other path in the list shares. The
 * first method grows suffixes step by step, using a shared count dictionary that
 * SplitCategoryIndex updates as it is constructed. The second builds one cached suffix map per
 * level. The Strip methods keep only the deepest or only the top-most paths, and
 * ContainsLevelProfilingResults reports whether a list mixes a path with one of its descendants.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Toolbox.General.Objects.Profiling
{
    /// <summary>
    /// Tools and methods for working with less informative hierarchical categories
    /// </summary>
    public static class HierarchicalProfilerCategoriesTools
    {
        /// <summary>
        /// Seperator wich should be used in category strings
        /// </summary>
        public const string HierarchicalCategorySeparator = " >> ";

        /// <summary>
        /// Joins the given category together on Category Level
        /// </summary>
        /// <param name="category"></param>
        /// <returns></returns>
        public static string CategoryString(this IEnumerable<string> category)
        {
            // Each element becomes one level, so {"A","B"} gives "A >> B".
            return string.Join(HierarchicalCategorySeparator, category.ToArray());
        }

        /// <summary>
        /// Returns the last count elements as a new list; when count is at least the collection
        /// size the skip clamps to zero and every element is returned, e.g. 3 of {"A","B"} gives
        /// both.
        /// </summary>
        private static IEnumerable<string> TakeLast(IReadOnlyCollection<string> categories, int count)
        {
            var skip = Math.Max(0, categories.Count - count);
            return categories.Skip(skip).ToList();
        }

        /// <summary>
        /// Builds the suffix string that SplitCategoryIndex stores and counts in the accounting
        /// dictionary.
        /// </summary>
        private static string SplitToString(IEnumerable<string> cat)
        {
            return string.Join(HierarchicalCategorySeparator, cat);
        }

        /// <summary>
        /// Prepares the less informative hierarchy stripped down.
        /// </summary>
        /// <param name="allCategoriesContext">All categories context.</param>
        /// <returns></returns>
        public static Dictionary<string, string> RemoveLessInformativeHierarchy(List<string> allCategoriesContext)
        {
            // The split matches the exact separator text, so levels joined with other spacing stay
            // in one part.
            var splitCategories = allCategoriesContext.Select(category => category.Split(new[] { HierarchicalCategorySeparator }, StringSplitOptions.None).ToList()).ToList();
            // The deepest path bounds the number of widening rounds; an empty input list makes Max
            // throw InvalidOperationException.
            var maxdeph = splitCategories.Select(x => x.Count).Max();

            //left side truncated categories with the count of each array elements into split level
            Dictionary<string, int> accounting = new();

            // setup start categories
            var last = splitCategories.Select((c, ind) => new SplitCategoryIndex(TakeLast(c, 1), ind, accounting)).ToList();

            // Each round widens only suffixes still shared by several paths, e.g. "A >> X", "B >>
            // X", "C >> Y" start as "X", "X", "Y"; at level 2 both "X" entries become "A >> X" and
            // "B >> X" while "Y" stays.
            for (int splitLevel = 2; splitLevel <= maxdeph; splitLevel++)
            {
                // reduce hierarchy, increasing level will reduce lessthenone levels, check again
                foreach (var kvp in accounting.Where(kvp => kvp.Value > 1).ToList())
                {
                    // The key is dropped before rebuilding because each new SplitCategoryIndex
                    // registers its longer suffix in accounting, giving it a fresh count that the
                    // next round checks.
                    accounting.Remove(kvp.Key);
                    for (var i = 0; i < last.Count; i++)
                    {
                        // Position i in last matches position i in splitCategories because both
                        // come from the same ordering of the input.
                        if (kvp.Key == last[i].AsString)
                        {
                            last[i] = new SplitCategoryIndex(TakeLast(splitCategories[i], splitLevel), last[i].Index, accounting);
                        }
                    }
                }
            }
            // Maps each original path to its final suffix; duplicate paths in allCategoriesContext
            // make ToDictionary throw ArgumentException.
            return last.ToDictionary(key => allCategoriesContext[key.Index], value => value.AsString);
        }

        /// <summary>
        /// Returns the last size levels, e.g. "A &gt;&gt; B &gt;&gt; C" with size 2 gives "B
        /// &gt;&gt; C"; null when the path has fewer levels than size.
        /// </summary>
        private static string RemoveLessInformativeHierarchy(string category, int size)
        {
            var arr = category.Split(new[] { HierarchicalCategorySeparator }, StringSplitOptions.None).ToList();//array of splitted categories
            if (size > arr.Count)
            {
                return null; //if we should return a category biffer then the original one
            }
            var subArray = arr.GetRange(arr.Count - size, size);
            return string.Join(HierarchicalCategorySeparator, subArray);
        }

        /// <summary>
        /// For each path, tries suffix lengths 1, 2, … and returns the first suffix that exactly
        /// one path in the list has, e.g. "C &gt;&gt; Y" becomes "Y" while "A &gt;&gt; X" next to
        /// "B &gt;&gt; X" stays "A &gt;&gt; X".
        /// </summary>
        public static Dictionary<string, string> PrepareLessInformativeHierarchyStrippedDown(List<string> categories)
        {
            // Cache of level to (path to suffix) maps, so each level is computed once for all
            // paths and reused by later paths.
            var splitCategory = new Dictionary<int, Dictionary<string, string>>();
            return categories.ToDictionary(category => category, category =>
            {
                var arr = category.Split(new[] { HierarchicalCategorySeparator }, StringSplitOptions.None).ToList();//array of splitted categories
                for (var i = 1; i <= arr.Count; i++)
                {
                    Dictionary<string, string> lessHierarchicCategoryDictionary;
                    if (!splitCategory.TryGetValue(i, out lessHierarchicCategoryDictionary))
                    {
                        //i-th subset
                        var i1 = i;
                        lessHierarchicCategoryDictionary = categories.ToDictionary(cat => cat, cat => RemoveLessInformativeHierarchy(cat, i1));
                        splitCategory.Add(i, lessHierarchicCategoryDictionary);
                    }
                    // Paths with fewer than i levels map to null at this level, so they never
                    // match a real suffix.
                    if (lessHierarchicCategoryDictionary.Select(kvp => kvp.Value).ToList().Count(s => s == splitCategory[i][category]) == 1)
                    {
                        return lessHierarchicCategoryDictionary[category];
                    }
                }
                // Reached when even the full path is a suffix of another path, e.g. "A >> B" next
                // to "X >> A >> B".
                return category;
            });
        }

        /// <summary>
        /// Keeps only leaf paths: an item is dropped when another entry extends it, e.g. {"A", "A
        /// &gt;&gt; B"} gives {"A &gt;&gt; B"}.
        /// </summary>
        public static IReadOnlyList<string> StripUpperLevelProfilingResults(IEnumerable<string> profilingResults)
        {
            var resultList = new List<string>();
            foreach (var item in profilingResults)
            {
                // Equal strings are excluded, so duplicates do not remove each other;
                // profilingResults is enumerated again for each item.
                if ((from r in profilingResults
                     where r != item
                     where r.StartsWith(item + HierarchicalCategorySeparator)
                     select r).Any() == false)
                {
                    resultList.Add(item);
                }
            }
            return resultList;
        }

        /// <summary>
        /// Keeps only top-most paths: an item is dropped when a shorter entry is its ancestor, e.g.
        /// {"A", "A &gt;&gt; B"} gives {"A"}.
        /// </summary>
        public static IReadOnlyList<string> StripLowerLevelProfilingResults(IReadOnlyList<string> profilingResults)
        {
            return
                profilingResults.Where(
                    item =>
                        !profilingResults.Any(lesserNode => lesserNode.Length < item.Length && item.StartsWith(lesserNode + HierarchicalCategorySeparator))).
                    ToList();
        }

        /// <summary>
        /// True when some entry has a descendant in the list, e.g. {"A", "A &gt;&gt; B"}; false for
        /// an empty list or a list of unrelated paths.
        /// </summary>
        public static bool ContainsLevelProfilingResults(IReadOnlyList<string> profilingResults)
        {
            return profilingResults.Any(
                p =>
                {
                    var lowP = p + HierarchicalCategorySeparator;
                    return profilingResults.Any(x => x.StartsWith(lowP));
                });
        }

        /// <summary>
        /// Pairs a joined suffix with the index of its source path.
        /// </summary>
        private class SplitCategoryIndex
        {
            public readonly int Index;
            public readonly string AsString;

            /// <summary>
            /// Constructing an instance also counts it, adding 1 to the accounting entry for
            /// AsString or creating that entry with 1.
            /// </summary>
            public SplitCategoryIndex(IEnumerable<string> cat, int ind, IDictionary<string, int> accounting)
            {
                Index = ind;
                AsString = SplitToString(cat);
                if (accounting.ContainsKey(AsString))
                {
                    accounting[AsString] = accounting[AsString] + 1;
                    return;
                }
                accounting.Add(AsString, 1);
            }
        }

    }
}
