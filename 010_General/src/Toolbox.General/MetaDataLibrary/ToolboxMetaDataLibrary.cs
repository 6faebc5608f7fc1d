/*
 * Normalizes metadata values and names. Each labelled definition becomes a case-insensitive
 * dictionary mapping a value to its stored spelling. UnifyValue uses it to turn any casing of a
 * known value into that spelling. UnifyMetadataName renames fields for specific endpoint paths
 * from a fixed table. GetLibrary and HasLibrary expose the per-label dictionaries.
 */
using System;
using System.Collections.Generic;

namespace Toolbox.General.MetaDataLibrary
{
    public class MetadataDefinition
    {
        public string Label { get; set; }
        public List<string> Values { get; set; }
    }
    public class ToolboxMetadataDefinitionContainer
    {
        public List<MetadataDefinition> MetadataDefinition { get; set; }
    }


    public class ToolboxMetaDataLibrary
    {
        private readonly Dictionary<string, Dictionary<string, string>> _library = new Dictionary<string, Dictionary<string, string>>();

        /// <summary>
        /// Keyed by endpoint path; each pair renames a field name to the name shown for that
        /// endpoint.
        /// </summary>
        private readonly Dictionary<string, List<(string field, string newName)>> _metaNames = new Dictionary<string, List<(string field, string newName)>>
        {
            {"Human Health Hazards#Repeated Dose Toxicity", new List<(string field, string newName)> { ("Measurement", "Effect details"), ("Response site", "Organ(Tissue)") } },
        };

        public ToolboxMetaDataLibrary(IEnumerable<MetadataDefinition> metadata)
        {
            //build multivalue metadata libraries:
            foreach (var metaDefinition in metadata)
            {
                // Value lookups ignore case, while labels in _library are matched
                // case-sensitively.
                var dictLib = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
                // A repeated label throws ArgumentException.
                _library.Add(metaDefinition.Label, dictLib);
                // Two values differing only in case, such as "Liver" and "liver", throw
                // ArgumentException because the inner dictionary ignores case.
                foreach (var value in metaDefinition.Values)
                    dictLib.Add(value, value);
            }
        }

        public string UnifyValue(string key, string value)
        {
            Dictionary<string, string> lib = null;
            if (_library.TryGetValue(key, out lib))
            {
                // For example, with "Liver" defined, "LIVER" returns "Liver".
                if (lib.TryGetValue(value, out var returnValue))
                    return returnValue;
            }
            // Unknown labels and unknown values return the input unchanged.
            return value;
        }

        public string UnifyMetadataName(string endpointpath, string name)
        {
            if (_metaNames.TryGetValue(endpointpath, out var replacementPairs))
            {
                foreach (var (field, newName) in replacementPairs)
                {
                    // Matching is exact and case-sensitive, so under the repeated dose toxicity
                    // path "Measurement" becomes "Effect details" but "measurement" stays as is.
                    if (field == name)
                        return newName;
                }
            }
            return name;
        }

        public IReadOnlyDictionary<string, string> GetLibrary(string key)
        {
            Dictionary<string, string> lib = null;
            _library.TryGetValue(key, out lib);
            // Null when the label has no library; otherwise the live dictionary, seen through a
            // read-only interface.
            return lib;
        }

        public bool HasLibrary(string key)
        {
            return _library.ContainsKey(key);
        }
    }
}
