using System;
using System.Collections.Generic;
using System.Linq;

namespace Toolbox.General.Helper
{
    /// <summary>Class for unifying metadata names.</summary>
    public static class MetaDataUnifyHelper
    {
        /// <summary>Dictionary to unify metadata names.</summary>
        private static Dictionary<String, String> stringUnifier = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);

        /// <summary>Set of terms, which does not have capital leters.</summary>
        private static readonly HashSet<string> NotCapitalizedStrings = new HashSet<string>(new string[] { "TO", "ON", "OF", "IN", "OR", "AND" }, StringComparer.InvariantCultureIgnoreCase);

        /// <summary>Set of terms, which will not be altered.</summary>
        private static readonly HashSet<string> IgnoreString = new HashSet<string>(StringComparer.InvariantCultureIgnoreCase) { "mROS" };
        
        /// <summary>Collection of metadata captions whose values should be unified.</summary>
        public static readonly ICollection<string> UnifyMetaDataValueCaptions = new HashSet<string>(new string[] {
            "Metabolic activation",
            "Test type",
            "Type of method",
            "Assay",
            "Type of genotoxicity",
            "Strain",
            "Route of administration",
            "Effect",
            "Test guideline",
            "Test organisms (species)"
        }, StringComparer.InvariantCultureIgnoreCase);

        /// <summary>Static constructor.</summary>
        static MetaDataUnifyHelper()
        {
            // The lookup ignores case, so this key matches the capitalised form "Respiratory
            // Sensitization" that AdjustString produces and maps it to the British spelling.
            stringUnifier["respiratory sensitization"] = "Respiratory sensitisation";
        }

        /// <summary>Adjust <paramref name="str"/>, if it is difference of more
        /// format variants of same string.</summary>
        /// <param name="str">Input string.</param>
        /// <returns>Adjusted string.</returns>

        private static string AdjustString(string str)
        {
            // Listed terms are returned exactly as given. The check ignores case, so "MROS" is
            // also left untouched.
            if(IgnoreString.Contains(str))
            {
                return str;
            }
            // Splitting on single spaces with RemoveEmptyEntries collapses runs of spaces and
            // drops the outer ones, so no SimpleClean is needed first. Tabs stay inside words.
            string[] words = str.Split(new string[] { " " },
                StringSplitOptions.RemoveEmptyEntries);
            // Connecting words are lowered even when they come first. Other words only get their
            // first letter raised, and the rest is kept. For example, "OF  test mROS" becomes "of
            // Test MROS". Empty or all-space input yields "".
            string unified = String.Join(" ", words.Select(x =>
                NotCapitalizedStrings.Contains(x) ? x.ToLower()
                    : x.First().ToString().ToUpper() + x.Substring(1)));
            // Replacement happens after capitalisation, so unifier keys must match the capitalised
            // text, ignoring case.
            if(stringUnifier.TryGetValue(unified, out var unifiedString))
            {
                return unifiedString;
            }
            return unified;
        }

        /// <summary>Removes duplicate spaces and trims the metadata name.</summary>
        /// <param name="str">Original metadata name.</param>
        /// <returns>Cleaned metadata name (no duplicate spaces &amp; no surounding spaces).</returns>
        private static string? SimpleClean(string? str)
        {
            if (str is null) return str;
            // A single Replace pass can leave pairs behind, because three spaces become two. The
            // loop repeats until no double space is left. Only spaces are collapsed.
            while(str.Contains("  "))
            {
                str = str.Replace("  ", " ");
            }
            return str.Trim();
        }

        /// <summary>Unify formatting of a string with a path-likes syntax like when taxonomy element is a path.</summary>
        /// <param name="str">Input string.</param>
        /// <returns>Unified string.</returns>
        public static string UnifyRigidPath(string str)
        {
            return str;
        }

        /// <summary>Unify formatting of a metadata caption.</summary>
        /// <param name="str">Input string.</param>
        /// <returns>Unified string.</returns>
        public static string UnifyCaption(string str)
        {
            return str;
        }

        /// <summary>Unify formatting of metadata value.</summary>
        /// <param name="caption">Caption of the metadata.</param>
        /// <param name="str">Input string.</param>
        /// <returns>Unified string.</returns>
        public static string UnifyValue(string caption, string str)
        {
            // The caption is cleaned before the lookup, so " Test   type " still selects
            // AdjustString.
            string cleanCaption = SimpleClean(caption);
            if (UnifyMetaDataValueCaptions.Contains(cleanCaption))
            {
                return AdjustString(str);
            }
            return SimpleClean(str);
        }

        /// <summary>Gets the cleaning method for uniform metadata formating.</summary>
        /// <param name="metadataLabel">Label of the metadata input.</param>
        /// <returns>Function for cleaning.</returns>
        /// <remarks>Returns referes to the methods <see cref="AdjustString(String)"/> and
        /// <see cref="SimpleClean(String)"/>.</remarks>
        public static Func<string, string> GetFormatter(String metadataLabel)
        {
            // The label is looked up as given, without SimpleClean. A label with extra spaces
            // falls through to SimpleClean.
            if (UnifyMetaDataValueCaptions.Contains(metadataLabel))
            {
                return AdjustString;
            }
            return SimpleClean;
        }
    }
}
