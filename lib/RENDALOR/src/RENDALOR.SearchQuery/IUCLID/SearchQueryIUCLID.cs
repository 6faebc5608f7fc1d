using System;
using System.Collections.Generic;

namespace RENDALOR.SearchQuery.IUCLID
{
    /// <summary>Search for substances in IUCLID.</summary>
    public class SearchQueryIUCLID
    {
        public SearchQueryIUCLID(SearchSubstance substance)
        {
            Substance = substance;
        }

        public SearchSubstance Substance { get; set; }
    }

    /// <summary>The substance a search describes.</summary>
    public class SearchSubstance
    {
        public SearchSubstance(bool isMainSubstance)
        {
            IsMainSubstance = isMainSubstance;
        }

        /// <summary>Gets or sets a value that is true for the substance the query is about (not one inside its composition).</summary>
        public bool IsMainSubstance { get; set; }

        public StructuralIdentifiers SubstanceIdentifiers { get; set; }

        /// <summary>Gets or sets the databases to search in.</summary>
        public List<Guid> Databases { get; set; } = new List<Guid>();
    }

    /// <summary>The conditions on a substance; all must hold.</summary>
    public class StructuralIdentifiers
    {
        public List<SearchElementBase> Identifiers { get; set; } = new List<SearchElementBase>();
    }
}
