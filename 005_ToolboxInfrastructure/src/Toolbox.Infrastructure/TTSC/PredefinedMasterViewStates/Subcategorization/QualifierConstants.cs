/*
 * Holds the key strings used to look up an item's grouping and sorting qualifiers.
 */
namespace Toolbox.Infrastructure.TTSC.PredefinedMasterViewStates.Subcategorization
{
    public static class QualifierConstants
    {
        public static string IsPrimary = "IsPrimary";
        public static string AnaloguesCount = "AnaloguesCount";
        /// <summary>
        /// The field name differs from its key. Lookups use the string value, so renaming the field
        /// changes nothing, but changing the text does.
        /// </summary>
        public static string IsAcceptable = "SatisfiesAcceptanceCriteria";
        public static string IsTrend = "IsTrend";
        public static string ImprovesStatistics = "ImprovesStatistics";
        public static string IsValid = "IsValid";
        public static string IsUsed = "IsUsed";
        public static string OrderIndex = "OrderIndex";
    }
}
