using System;
using System.Collections.Generic;
using System.Linq;

namespace Toolbox.General.Helper
{
    /// <summary>Helpers for chemical names.</summary>
    public static class ChemNameHelper
    {
        /// <summary>Splits a name field that holds several names separated by <paramref name="listSeparator"/>.</summary>
        public static IEnumerable<string> FilterChemName(string name, string listSeparator)
        {
            return name.Split(listSeparator, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        }

        /// <summary>Splits each of <paramref name="names"/> as <see cref="FilterChemName"/> does.</summary>
        public static IEnumerable<string> FilterChemNames(IEnumerable<string> names, string listSeparator)
        {
            return names.SelectMany(x => FilterChemName(x, listSeparator));
        }
    }
}
