/*
 * Fixes the order in which profiling categories are listed. The static constructor puts the known
 * categories first and then appends every other enum value, so each value appears once. The names
 * method renders that same order through AsString.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Toolbox.General.Objects.Profiling
{
    public static class ProfilingMethodsVisualOrder
    {
        private static readonly List<EnCategoryType> Order;

        static ProfilingMethodsVisualOrder()
        {
            Order = new List<EnCategoryType>
            {
                EnCategoryType.CtPredefined,
                EnCategoryType.CtMechanistic,
                EnCategoryType.CtEndpointSpecific,
                EnCategoryType.CtEmpiric,
                EnCategoryType.CtToxicological,
                EnCategoryType.CtExperimentalData,
                EnCategoryType.CtCustom,
                EnCategoryType.CtUnknown
            };
            // Enum values not listed above go last, in Enum.GetValues order, so a newly added
            // value still appears.
            Order.AddRange(((EnCategoryType[])Enum.GetValues(typeof(EnCategoryType))).Where(x => !Order.Contains(x)));
        }

        /// <summary>
        /// Returns the shared list itself, so a caller that edits it changes the order everywhere.
        /// </summary>
        public static List<EnCategoryType> ProfilersCategoriesOrder => Order;

        public static IReadOnlyList<string> ProfilerCategoryNamesOrder()
        {
            var names = new List<string>(Order.Count);
            names.AddRange(Order.Select(enCategoryType => enCategoryType.AsString()));

            return names;
        }
    }
}
