/*
 * Turns a source name plus a sub-source into one persisted string and back, handing both
 * directions to SubSourceEncode. The other overloads add forms for single items and for sequences
 * on top of these two calls.
 */
using Toolbox.General.Substance;
using Toolbox.Infrastructure.TTSC;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Toolbox.Infrastructure
{
    public static class DataSourcePersistHelper
    {
        public static string Encode(string source, string subSource) => SubSourceEncode.EncodePersistedDataSource(source, subSource);
        public static string Encode(ITwoTierSelectionItem item)
        {
            // A null Name falls back to the caption of the item's toolbox object, and that is null
            // too when there is no object.
            string source = item.Name ?? item.ToolboxObject?.Caption;
            return Encode(source, item.SelectedSubSource);
        }

        /// <summary>
        /// A null sequence yields null rather than an empty list.
        /// </summary>
        public static List<string> Encode(IEnumerable<ITwoTierSelectionItem> items) => items?.Select(item => Encode(item)).ToList();

        public static void Decode(string encodedDataSource, out string source, out string subSource) => SubSourceEncode.DecodePersistedDataSource(encodedDataSource, out source, out subSource);
        
        [Obsolete()]
        /// <returns>
        /// Null if input parameter is null, otherwise decoded database names
        /// </returns>
        public static List<string> Decode(IEnumerable<string> encodedDatabaseNames)
        {
            // Empty input returns a new empty list and null input returns null. Otherwise only the
            // source part of each entry is kept and the sub-sources are dropped.
            if (encodedDatabaseNames == null || encodedDatabaseNames.Count() == 0)
            {
                if (encodedDatabaseNames == null)
                    return null;
                else
                    return encodedDatabaseNames.ToList();
            }
            return encodedDatabaseNames.Select(name => { Decode(name, out var src, out var _); return src; }).ToList();
        }
    }
}
