/*
 * Converts relevancy values to and from text and the docking API enum, and ranks them by priority.
 * Text output folds PlausibleAlways into Plausible, and None or Disabled into a caller default. A
 * PlausibleAlways value written by ToText therefore parses back as Plausible.
 */
using System;
using System.Collections.Generic;
using Toolbox.Docking.Api.Data;

namespace Toolbox.General.Relevancy
{
    public static class RelevancyExtensionMethods
    {
        public static string ToText(this RelevancyType relevancy, string defaultText)
        {
            switch (relevancy)
            {
                case RelevancyType.None:
                case RelevancyType.Disabled:
                    return defaultText;
                case RelevancyType.Plausible:
                case RelevancyType.PlausibleAlways:
                    return RelevancyType.Plausible.ToString();
                case RelevancyType.Suitable:
                    return RelevancyType.Suitable.ToString();
                default:
                    // Reached by values outside the named cases, which print as their enum name or
                    // number.
                    return relevancy.ToString();
            }
        }
        /// <summary>
        /// One-to-one mapping of the five API values; any other value throws ArgumentException.
        /// </summary>
        public static RelevancyType FromTbRelevancy(this TbRelevancy relevancy)
        {
            switch (relevancy)
            {
                case TbRelevancy.None:
                    return RelevancyType.None;
                case TbRelevancy.Plausible:
                    return RelevancyType.Plausible;
                case TbRelevancy.Suitable:
                    return RelevancyType.Suitable;
                case TbRelevancy.PlausibleAlways:
                    return RelevancyType.PlausibleAlways;
                case TbRelevancy.Disabled:
                    return RelevancyType.Disabled;
                default:
                    throw new ArgumentException("Unknown relevancy type : " + relevancy.ToString());
            }
        }
        
        public static RelevancyType Parse(string text)
        {
            // Only spaces are trimmed, so tabs or newlines fall to the default and throw. Matching
            // is case-sensitive, and a null argument fails on the Trim call.
            var cleanText = text.Trim(' ');
            switch (cleanText)
            {
                case "None":
                // An empty or all-space string counts as None.
                case "":
                    return RelevancyType.None;
                case "Disabled":
                    return RelevancyType.Disabled;
                case "Plausible":
                    return RelevancyType.Plausible;
                // Both spellings map to PlausibleAlways.
                case "PlausibleA":
                case "PlausibleAlways":
                    return RelevancyType.PlausibleAlways;
                case "Suitable":
                    return RelevancyType.Suitable;
                default:
                    throw new ArgumentException("Unrecognized relevancy type: " + cleanText);
            }
        }

        public static bool HasHigherPriority(this RelevancyType a, RelevancyType b)
        {
            // Equal values never outrank each other.
            if (a.Equals(b))
            {
                return false;
            }

            // The table is rebuilt on each call, ranking None < Plausible < Suitable <
            // PlausibleAlways < Disabled. For example, Suitable against Plausible gives 2 > 1,
            // which is true, and Plausible against Disabled gives 1 > 4, which is false. A value
            // missing from the table throws KeyNotFoundException.
            var dict = new Dictionary<RelevancyType, int>();
            dict.Add(RelevancyType.None, 0);
            dict.Add(RelevancyType.Plausible, 1);
            dict.Add(RelevancyType.Suitable, 2);
            dict.Add(RelevancyType.PlausibleAlways, 3);
            dict.Add(RelevancyType.Disabled, 4);

            return dict[a] > dict[b];
        }
    }
}
