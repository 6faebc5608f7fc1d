/*
 * Maps each category enum value to its display text from Resource1 and maps display text back to a
 * value. FromString inverts AsString by rendering every enum value and comparing the results, so
 * the two directions agree only while each value renders to its own text.
 */
using System;
using System.Linq;

namespace Toolbox.General.Objects.Profiling
{
    public static class EnCategoryHelper
    {
        /// <summary>
        /// Values not named in the switch all render as the EnCategoryType_Else text, so several
        /// values can share one string.
        /// </summary>
        public static string AsString(this EnCategoryType index)
        {
            switch (index)
            {
                case EnCategoryType.CtPredefined:
                    return Resource1.CT_PREDEFINED;
                case EnCategoryType.CtMechanistic:
                    return Resource1.CT_MECHANISTIC;
                case EnCategoryType.CtEmpiric:
                    return Resource1.CT_EMPIRIC;
                case EnCategoryType.CtCustom:
                    return Resource1.CT_CUSTOM;
                case EnCategoryType.CtToxicological:
                    return Resource1.CT_EXTENDED;
                case EnCategoryType.CtEndpointSpecific:
                    return Resource1.CT_ENDPOINT_SPECIFIC;
                case EnCategoryType.CtExperimentalData:
                    return Resource1.CT_EXPERIMENTAL_DATA;
                case EnCategoryType.CtUnknown:
                    return Resource1.CT_Unknown;
                default:
                    return Resource1.EnCategoryType_Else;
            }
        }

        public static EnCategoryType FromString(this string category)
        {
            // Returns the first value, in Enum.GetValues order, whose text equals the input under
            // a case-sensitive comparison; if none match, the loop ends and the exception below is
            // thrown.
            foreach (var catType in Enum.GetValues(typeof(EnCategoryType)).Cast<EnCategoryType>().Where(catType => catType.AsString() == category))
            {
                return catType;
            }

            throw new Exception("Could not parse category string!");
        }
    }
}
