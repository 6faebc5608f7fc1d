using System.Collections.Generic;
using System.Linq;

namespace Toolbox.General.Helper
{
    public static partial class TaxonomyHelper
    {
        /// <summary>Gets the names that are taxonomy ranks, in their order.</summary>
        /// <param name="names">Names (eg. metadata names of an endpoint summary).</param>
        /// <returns>The taxonomy ranks among <paramref name="names"/>.</returns>
        public static List<string> ExtractTaxonomy(IEnumerable<string> names)
        {
            return names.Where(IsTaxonomyRank).ToList();
        }
    }
}
