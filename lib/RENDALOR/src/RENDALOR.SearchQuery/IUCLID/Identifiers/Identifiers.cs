using System.Collections.Generic;
using RENDALOR.SearchQuery.IUCLID.WEB;

namespace RENDALOR.SearchQuery.IUCLID.Identifiers
{
    /// <summary>The IUCLID entities searched (data sets, dossiers).</summary>
    public class EntityIdentifier : SearchElementBase
    {
        public List<IUCLIDTargetSearch> Entities { get; set; }
    }

    /// <summary>The substance roles in which the other identifiers are searched.</summary>
    public class SearchInIdentifier : SearchElementBase
    {
        public List<IUCLIDEntitySearchIn> SearchIn { get; set; }
    }

    /// <summary>The accepted substance types.</summary>
    public class SubstanceTypeIdentifier : SearchElementBase
    {
        public List<SearchSubstanceType> SubstanceTypes { get; set; }
    }

    /// <summary>CAS number (digits only, 50000 for 50-00-0).</summary>
    public class CasIdentifier : SearchElementBase
    {
        public long Cas { get; set; }
    }

    /// <summary>EC number (digits only).</summary>
    public class ECIdentifier : SearchElementBase
    {
        public long EC { get; set; }
    }

    /// <summary>Chemical names, any of which may match.</summary>
    public class NamesIdentifier : SearchElementBase
    {
        public List<string> Names { get; set; }
    }

    /// <summary>Structure as SMILES, whole or as a subfragment.</summary>
    public class SmilesIdentifier : SearchElementBase
    {
        public string Smiles { get; set; }

        public bool IsSubfragmentSearch { get; set; }
    }

    /// <summary>Bounds of a concentration in a composition; an absent bound is open.</summary>
    public abstract class ConcentrationIdentifier : SearchElementBase
    {
        public float? MinValue { get; set; }

        public float? MaxValue { get; set; }

        public string Unit { get; set; }
    }

    /// <summary>Bounds of the typical concentration.</summary>
    public class TypicalConcentrationIdentifier : ConcentrationIdentifier
    {
    }

    /// <summary>Bounds of the concentration range.</summary>
    public class ConcentrationRangeIdentifier : ConcentrationIdentifier
    {
    }
}
