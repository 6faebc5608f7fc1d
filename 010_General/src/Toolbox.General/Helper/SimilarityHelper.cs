using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.Tools.Utilities;
using Toolbox.General.Objects;

namespace Toolbox.General.Helper
{
    /// <summary>Similarity-related helpers.</summary>
    public static class SimilarityHelper
    {
        /// <summary>The GUID for the similarity profiler, created at this location [dissimilarity_similarity_%PROFILECATEGORY%].
        /// </summary>
        public static readonly Guid SimilarityProfGuid = new Guid("AC82ED8D-A156-42D4-83E2-AC420B748304");
        /// <summary>The name of the main similarity calculator. This is calculator that created the similarity profile (described by <see cref="SimilarityProfGuid"/>).
        /// </summary>
        public const string SimilarityCalculatorName = "Similarity";
        /// <summary>The identift for the evaluator calculating the similarity.</summary>
        public const string StrucSimilarityEvaluator = "StrucSimilarity_8D57722E-6F99-4CF6-8447-8ED39492E1DC";
        /// <summary>The similarity evaluator to build profile from similarity of parameters.</summary>
        public const string ParametricSimilarityEvaluator = "ParametricSimilarity_8D57722E-6F99-4CF6-8447-8ED39492E1DC";
        /// <summary>The exact similarity evaluator.</summary>
        public const string ExactSimilarityEvaluator = "ExactSimilarity_8D57722E-6F99-4CF6-8447-8ED39492E1DC";
        /// <summary>The profile 'similarity of similarities' evaluator.</summary>
        public const string ProfileSimilarityEvaluator = "ProfileSimilarity_8D57722E-6F99-4CF6-8447-8ED39492E1DC";
        /// <summary>The similarity profiler name.</summary>
        public const string StructureSimilarityProfilerName = "Structure similarity";

        /// <summary>The GUID for the structure similarity calculator, which creates
        /// profile with <see cref="SimilarityProfGuid"/>. This calculator is used at sets.
        /// </summary>
        public static readonly Guid SimilarityCalcGuid = new Guid("7ad07f45-3232-4c9e-abbd-aa13eea1f0f9");

        /// <summary>Placeholder for input options.</summary>
        public const string TargetPlaceHolder = "{0}";
        /// <summary>Cleartext/template from which possibly serialized string is created.</summary>
        public const string InnerSimilarityOptionsTemplate = "<?xml version=\"1.0\" encoding=\"utf-16\"?><OasisSimilarityOptions TargetSMILES=\"{0}\"><CalculationMode>Hologram</CalculationMode><CalculationType>CombineAllFeatures</CalculationType><LowerBoundX LowerBound=\"\" /><QueryBoundaryA Operator=\"4\" Value=\"0.00\" /><WorkingSet><Measures><Measure Type=\"RENDALOR.Chemistry.Similarity.TanimotoRule\" Selected=\"False\" /><Measure Type=\"RENDALOR.Chemistry.Similarity.DiceRule\" Selected=\"True\" /><Measure Type=\"RENDALOR.Chemistry.Similarity.Kulczynski2Rule\" Selected=\"False\" /><Measure Type=\"RENDALOR.Chemistry.Similarity.OchiaiRule\" Selected=\"False\" /><Measure Type=\"RENDALOR.Chemistry.Similarity.YuleRule\" Selected=\"False\" /></Measures><Features><Feature Type=\"RENDALOR.Chemistry.Similarity.AtomPairsFeature\" Selected=\"False\" /><Feature Type=\"RENDALOR.Chemistry.Similarity.TopologicTorsionsFeature\" Selected=\"False\" /><Feature Type=\"RENDALOR.Chemistry.Similarity.AtomCenteredFragmentsFeature\" Selected=\"True\"><Options xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xsi:type=\"AtomCenteredFragmentsFeatureOptions\"><AnyAtomDistance>1</AnyAtomDistance><HeteroatomsDistance>1</HeteroatomsDistance><ExtractCarbonSP3Fragments>true</ExtractCarbonSP3Fragments><IncludeWholeAromaticRings>false</IncludeWholeAromaticRings></Options></Feature><Feature Type=\"RENDALOR.Chemistry.Similarity.PathFeature\" Selected=\"False\"><Options xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xsi:type=\"PathFeatureOptions\"><DoNotGeneratePathWithCycles>false</DoNotGeneratePathWithCycles><MinimumLength>1</MinimumLength><MaximumLength>7</MaximumLength></Options></Feature><Feature Type=\"RENDALOR.Chemistry.Similarity.CyclesFeature\" Selected=\"False\" /><Feature Type=\"RENDALOR.Chemistry.Similarity.PubChemFeature\" Selected=\"False\" /></Features><Characteristics><Characteristic Type=\"RENDALOR.Chemistry.Similarity.AtomTypeCharacteristic\" Selected=\"True\" /><Characteristic Type=\"RENDALOR.Chemistry.Similarity.AttachedHydrogensCountCharacteristic\" Selected=\"True\" /><Characteristic Type=\"RENDALOR.Chemistry.Similarity.AttachedHeavyAtomsCountCharacteristic\" Selected=\"False\" /><Characteristic Type=\"RENDALOR.Chemistry.Similarity.HybridizationCharacteristic\" Selected=\"True\" /><Characteristic Type=\"RENDALOR.Chemistry.Similarity.IncidentPiBondsCharacteristic\" Selected=\"False\" /><Characteristic Type=\"RENDALOR.Chemistry.Similarity.ValencyCharacteristic\" Selected=\"False\" /><Characteristic Type=\"RENDALOR.Chemistry.Similarity.ChargeCharacteristic\" Selected=\"False\" /><Characteristic Type=\"RENDALOR.Chemistry.Similarity.CyclicCharacteristic\" Selected=\"False\" /></Characteristics></WorkingSet></OasisSimilarityOptions>";

        /// <summary>List of similarity profiler names
        /// describing all categories (similarity intervals).</summary>
        public static readonly IReadOnlyList<string> SimilarityProfilerCategories;
        /// <summary>List of lower ends describing all categories (similarity intervals).</summary>
        public static readonly IReadOnlyList<int> SimilarityProfilerCategoriesLowRange;
        /// <summary>List of upper ends describing all categories (similarity intervals).</summary>
        public static readonly IReadOnlyList<int> SimilarityProfilerCategoriesHighRange;

        /// <summary>Static constructor.</summary>
        static SimilarityHelper()
        {
            // Builds ten intervals of 10 %. Low ends are 0..90 and high ends 10..100, e.g. index 3
            // is "[30%,40%)". Other methods find categories by matching these strings, so their
            // format must not change.
            var categories = new List<string>();
            var catLow = new List<int>();
            var catHigh = new List<int>();
            for (int i = 0; i < 100; i += 10)
            {
                catLow.Add(i);
                catHigh.Add(i + 10);
                // Only the last interval is closed, so that exactly 100% falls in "[90%,100%]".
                categories.Add(i < 90 ? $"[{i}%,{i + 10}%)" : $"[{i}%,{i + 10}%]");
            }
            SimilarityProfilerCategories = categories;
            SimilarityProfilerCategoriesLowRange = catLow;
            SimilarityProfilerCategoriesHighRange = catHigh;
        }

        /// <summary>Gets the default similarity options for <paramref name="targetSmiles"/>.</summary>
        /// <param name="targetSmiles">Target of the search.</param>
        /// <returns>Options for the calculator.</returns>
        public static string GetDefaultSimilarityOptions(string targetSmiles)
        {
            // For null or empty input the template is returned unformatted, still holding the {0}
            // placeholder.
            if (string.IsNullOrEmpty(targetSmiles))
            {
                return SimilarityHelper.InnerSimilarityOptionsTemplate;
            }
            // {0} is the template's only brace pair; any literal brace added to it would have to
            // be doubled for string.Format.
            return string.Format(SimilarityHelper.InnerSimilarityOptionsTemplate, targetSmiles);
        }

        /// <summary>Gets list of similarity profile categories (intervals) for given dissimilarity as 
        /// disimilarities form steps of 10  % = 0.1 :
        /// -   0 &lt;&#160; <paramref name="threshold"/>&#160;&lt;=&#160;10 % --> [90%, 100%]
        /// -  10 &lt;&#160; <paramref name="threshold"/>&#160;&lt;=&#160;20 % --> [80%, 90%], [90%,100%]
        /// -  20 &lt;&#160; <paramref name="threshold"/>&#160;&lt;=&#160;30 % --> [70%, 80%], [80%, 90%], [90%,100%]
        /// -  30 &lt;&#160; <paramref name="threshold"/>&#160;&lt;=&#160;40 % --> [60%, 70%], [70%, 80%], [80%, 90%], [90%,100%]
        /// -  40 &lt;&#160; <paramref name="threshold"/>&#160;&lt;=&#160;50 % --> [50%, 60%], [60%, 70%], [70%, 80%], [80%, 90%], [90%,100%]
        /// -  50 &lt;&#160; <paramref name="threshold"/>&#160;&lt;=&#160;60 % --> [40%, 50%], [50%, 60%], [60%, 70%], [70%, 80%], [80%, 90%], [90%,100%]
        /// -  60 &lt;&#160; <paramref name="threshold"/>&#160;&lt;=&#160;70 % --> [30%, 40%], [40%, 50%], [50%, 60%], [60%, 70%], [70%, 80%], [80%, 90%], [90%,100%]
        /// -  70 &lt;&#160; <paramref name="threshold"/>&#160;&lt;=&#160;80 % --> [20%, 30%], [30%, 40%], [40%, 50%], [50%, 60%], [60%, 70%], [70%, 80%], [80%, 90%], [90%,100%]
        /// -  80 &lt;&#160; <paramref name="threshold"/>&#160;&lt;=&#160;90 % --> [10%, 20%], [20%, 30%], [30%, 40%], [40%, 50%], [50%, 60%], [60%, 70%], [70%, 80%], [80%, 90%], [90%,100%]
        /// -  90 &lt;&#160; <paramref name="threshold"/>&#160;&lt;=&#160;100% --> [0%, 10%), [10%, 20%), [20%, 30%), [30%, 40%), [40%, 50%), [50%, 60%), [60%, 70%), [70%, 80%), [80%, 90%), [90%, 100%]
        /// </summary>
        /// <param name="threshold">Dissimilarity threshold value.</param>
        /// <returns>List of categories.</returns>
        public static IReadOnlyList<string> DissimilaritySimilarCategories(int threshold)
        {
            // Walks from the most similar interval downward, inserting at the front so the result
            // stays ascending. It stops once threshold <= 100 - low. Example: threshold 25 fails
            // at low 90 (25 <= 10) and low 80 (25 <= 20), then stops at low 70. That gives
            // [70%,80%), [80%,90%), [90%,100%].
            var ret = new List<string>();
            // The upper end of the last interval, 100.
            int top = SimilarityProfilerCategoriesHighRange[SimilarityProfilerCategoriesHighRange.Count - 1];
            for (int i = SimilarityProfilerCategoriesLowRange.Count - 1; i >= 0; i--)
            {
                // Insertion happens before the check, so at least the top interval is always
                // returned, even for a threshold of 0 or below. A threshold above 100 returns all
                // ten.
                ret.Insert(0, SimilarityProfilerCategories[i]);
                if(threshold <= top - SimilarityProfilerCategoriesLowRange[i])
                {
                    break;
                }
            }
            return ret;
        }

        /// <summary>Checks whether similarity category interval for search is not
        /// empty but yet has gap.</summary>
        /// <param name="categories">The similarity profile intervals to be shown in result.</param>
        /// <param name="allPossible">All the similarity profile intervals that are
        /// calculated and are possible calculated.</param>
        /// <returns>Whether the search has gap.</returns>
        public static bool HasSimilarityCategoriesGap(
            IEnumerable<string> categories, IEnumerable<string>? allPossible = null)
        {
            // Unknown names are ignored; known ones are matched case-insensitively. Example:
            // "[10%,20%)" and "[40%,50%)" are indices 1 and 4. Index 2 is unselected, so with no
            // allPossible this returns true.
            List<string> catList = categories.ToList();
            if(catList.Count == 0)
            {
                return false;
            }
            // select the indices of the profile in the SimilarityProfilerCategories, they
            // must be contained in the list for thie list to be well defined/known profile to any of the calculated.
            HashSet<int> selectedIdx = new HashSet<int>(
                catList
                .Select(s => SimilarityProfilerCategories.IndexOfItem(s, StringComparer.InvariantCultureIgnoreCase))
                .Where(i => i >= 0)
                );
            // empty set?
            if(selectedIdx.Count == 0)
            {
                return false;
            }
            // get the min. and max.
            int low = selectedIdx.Min();
            int high = selectedIdx.Max();
            // get all possible as hashset
            HashSet<string>? hashAllPossible = (allPossible is null)
                ? null
                : new HashSet<string>(allPossible);
            // search all categories in between the min and the max, there must be all selected
            // or none selected or gap if null
            for(int i = low+1; i < high; i++)
            {
                // if not selected
                if(!selectedIdx.Contains(i))
                {
                    // if sets are defined, then return value in set
                    // if sets are not defined, then return gap
                    if(hashAllPossible is null || hashAllPossible.Contains(SimilarityProfilerCategories[i]))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>Checks whether the <see cref="SimilarityProfilerCategories"/> interval
        /// representing 100% (or highest value) is among <paramref name="categories"/>.</summary>
        /// <param name="categories">List of categories.</param>
        /// <returns>Whether the <paramref name="categories"/> has highest <see cref="SimilarityProfilerCategories"/>
        /// available.</returns>
        public static bool MostSimilarIsSelected(IEnumerable<string> categories)
        {
            // An empty list, or one holding no known interval, counts as unrestricted and yields
            // true.
            List<string> catList = categories.ToList();
            if (catList.Count == 0)
            {
                return true;
            }
            // select the indices of the profile in the SimilarityProfilerCategories, they
            // must be contained in the list for thie list to be well defined/known profile to any of the calculated.
            List<int> selectedIdx = catList
                .Select(s => SimilarityProfilerCategories.IndexOfItem(s, StringComparer.InvariantCultureIgnoreCase))
                .Where(i => i >= 0)
                .ToList();
            // empty set?
            if (selectedIdx.Count == 0)
            {
                return true;
            }
            // get the max.
            int high = selectedIdx.Max();
            // and compare to highest possible
            return high == SimilarityProfilerCategories.Count - 1;
        }

        /// <summary>Checks whether the <see cref="SimilarityProfilerCategories"/> interval
        /// representing dissimilarity 100% (or similarity 0%) is among <paramref name="categories"/>.</summary>
        /// <param name="categories">List of categories.</param>
        /// <returns>Whether the <paramref name="categories"/> has highest <see cref="SimilarityProfilerCategories"/>
        /// available.</returns>
        public static bool MostDissimilarIsSelected(IEnumerable<string> categories)
        {
            // An empty list, or one holding no known interval, counts as unrestricted and yields
            // true. Otherwise this checks for index 0, "[0%,10%)".
            List<string> catList = categories.ToList();
            if (catList.Count == 0)
            {
                return true;
            }
            // select the indices of the profile in the SimilarityProfilerCategories, they
            // must be contained in the list for thie list to be well defined/known profile to any of the calculated.
            List<int> selectedIdx = catList
                .Select(s => SimilarityProfilerCategories.IndexOfItem(s, StringComparer.InvariantCultureIgnoreCase))
                .Where(i => i >= 0)
                .ToList();
            // empty set?
            if (selectedIdx.Count == 0)
            {
                return true;
            }
            // get the min.
            int low = selectedIdx.Min();
            // and compare to 0
            return low == 0;
        }

        /// <summary>Prepares list of categories for data grouping in form of a query or report.
        /// Removes not listed categories among <see cref="SimilarityProfilerCategories"/> cause
        /// they are possibly used by a parametrization profilers and inserts missing categories
        /// for the <see cref="SimilarityProfilerCategories"/> if there are some gaps.</summary>
        /// <param name="categories">List of categories to be prepared.</param>
        /// <returns>Prepared list of categories.</returns>
        public static IEnumerable<string> PrepareGroupingCategories(IEnumerable<string> categories)
        {
            // Removes not listed category among SimilarityProfilerCategories cause
            // they are possibly used by a parametrization profilers.
            // Then the full  interval of SimilarityProfilerCategories is used if any of SimilarityProfilerCategories is selected
            // and keeps parametrization profilers categories too.
            // This means max categories for data grouping of profilers in form of query or text report shows
            // all SimilarityProfilerCategories + other categories of other sorting (parametrization profiles).
            List<string> catList = categories.ToList();
            if (catList.Count == 0)
            {
                return catList;
            }
            // remove not listed category
            IEnumerable<string> ret = catList
                .Where(s => SimilarityProfilerCategories.IndexOfItem(s, StringComparer.InvariantCultureIgnoreCase) == -1);
             // select categories in SimilarityProfilerCategories
            List<int> selectedIdx = catList
                .Select(s => SimilarityProfilerCategories.IndexOfItem(s, StringComparer.InvariantCultureIgnoreCase))
                .Where(i => i >= 0)
                .ToList();
            // empty set?
            catList = new List<string>();
            // Known intervals are filled in from the lowest to the highest selected, in ascending
            // order, and unknown names follow in their input order. Example: "[20%,30%)", X,
            // "[50%,60%)" gives the four intervals from 20% to 60%, then X.
            if (selectedIdx.Count > 0)
            {
                // get low and high of selected categories in SimilarityProfilerCategories
                int low = selectedIdx.Min();
                int high = selectedIdx.Max();
                // and compose all categories between low and high selected categories in SimilarityProfilerCategories
                for(int i = low; i <= high; i++)
                {
                    catList.Add(SimilarityProfilerCategories[i]);
                }
            }
            // return all selected cat. in  SimilarityProfilerCategories and the rest too
            catList.AddRange(ret);
            // this means that we always returns full set of categories in SimilarityProfilerCategories
            return catList;
        }


        /// <summary>Prepares list of categories for data sub grouping in form of a query or report.
        /// Removes not listed categories among <see cref="SimilarityProfilerCategories"/> cause
        /// they are possibly used by a parametrization profilers and inserts missing categories
        /// for the <see cref="SimilarityProfilerCategories"/> up to the most dissimilar.</summary>
        /// <param name="categories">List of categories to be prepared.</param>
        /// <returns>Prepared list of categories.</returns>
        public static IEnumerable<string> PrepareSubGroupingCategories(IEnumerable<string> categories)
        {
            List<string> catList = categories.ToList();
            if (catList.Count == 0)
            {
                return catList;
            }
            // remove not listed category
            IEnumerable<string> ret = catList
                .Where(s => SimilarityProfilerCategories.IndexOfItem(s, StringComparer.InvariantCultureIgnoreCase) == -1);
            // select categories in SimilarityProfilerCategories
            List<int> selectedIdx = catList
                .Select(s => SimilarityProfilerCategories.IndexOfItem(s, StringComparer.InvariantCultureIgnoreCase))
                .Where(i => i >= 0)
                .ToList();
            // empty set?
            catList = new List<string>();
            // Unlike grouping, filling always starts at index 0. Example: selecting only
            // "[30%,40%)" yields the four intervals from 0% to 40%.
            if (selectedIdx.Count > 0)
            {
                // get high of selected categories in SimilarityProfilerCategories
                int high = selectedIdx.Max();
                // and compose all categories between low and high selected categories in SimilarityProfilerCategories
                for (int i = 0; i <= high; i++)
                {
                    catList.Add(SimilarityProfilerCategories[i]);
                }
            }
            // return all selected cat. in  SimilarityProfilerCategories and the rest too
            catList.AddRange(ret);
            // this means that we always returns full set of categories in SimilarityProfilerCategories
            return catList;
        }

        /// <summary>
        /// Checks  (dis)similarity profiler categories <paramref name="selectedCategories"/>, whether
        /// a less similar category is listed within <paramref name="allAvailableCategories"/>
        /// that is not selected.
        /// If no (dis)similarity category is there, returns false.
        /// </summary>
        /// <param name="selectedCategories">User selected (dis)similarity profiles categories.</param>
        /// <param name="allAvailableCategories">All available (dis)similarity profiles categories.</param>
        public static bool HasNotSelectedLessSimilar(IReadOnlyList<string> selectedCategories, IReadOnlyList<string> allAvailableCategories)
        {
            // Non-similarity categories in either list are ignored. If either list holds no known
            // interval the result is false.
            if(allAvailableCategories.Count == 0 || selectedCategories.Count==0)
            {
                return false;
            }
            // check only dissimilarities
            List<int> selectedIdx = selectedCategories
                .Select(s => SimilarityProfilerCategories.IndexOfItem(s, StringComparer.InvariantCultureIgnoreCase))
                .Where(i => i >= 0)
                .ToList();
            if(selectedIdx.Count == 0)
            {
                return false;
            }
            // dissimilarities profiles
            List<int> availableScanned = allAvailableCategories
                .Select(s => SimilarityProfilerCategories.IndexOfItem(s, StringComparer.InvariantCultureIgnoreCase))
                .Where(i => i >= 0)
                .ToList();
            if(availableScanned.Count == 0)
            {
                return false;
            }
            // fetch the biggest selected category id in SimilarityProfilerCategories
            int maxSelected = selectedIdx.Max();
            // Lower index means less similar. Example: with "[80%,90%)" selected and "[70%,80%)"
            // available but not selected, 7 < 8 gives true.
            return availableScanned.Any(a => (a < maxSelected) && !selectedIdx.Contains(a));
        }
    }
}
