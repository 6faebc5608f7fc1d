using System.Collections.Generic;
using System.Linq;
using RENDALOR.SearchQuery.IUCLID;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using Toolbox.General.IUCLID;

namespace Toolbox.Shared.Session.SessionAPIParameters.ChemicalSearch
{
    /// <summary>
    /// Searches the chemicals of the IUCLID sources (scope, kinds of substance, sources to search in);
    /// the searches below add what is searched for.
    /// </summary>
    public class IUCLIDSearchParametersData : SessionBasicParameters
    {
        public IUCLIDSearchParametersData(IUCLIDSearchParams parameters)
        {
            Parameters = parameters;
        }

        public IUCLIDSearchParams Parameters { get; }
    }

    /// <summary>
    /// Searches the IUCLID entities (data sets or registration dossiers) of the sources.
    /// </summary>
    public class IUCLIDSearchEntityParameters : IUCLIDSearchParametersData
    {
        public IUCLIDSearchEntityParameters(IUCLIDTargetSearch entity, IUCLIDSearchParams parameters)
            : base(parameters)
        {
            Entity = entity;
        }

        public IUCLIDTargetSearch Entity { get; }
    }

    /// <summary>
    /// Searches the substances of one type (mono-constituent, UVCB, ...).
    /// </summary>
    public class IUCLIDSearchSubstanceTypeParameters : IUCLIDSearchParametersData
    {
        public IUCLIDSearchSubstanceTypeParameters(SearchSubstanceType type, IUCLIDSearchParams parameters)
            : base(parameters)
        {
            Type = type;
        }

        public SearchSubstanceType Type { get; }
    }

    /// <summary>
    /// Searches by structure: the same structure, or (<see cref="IsSubfragmentSearch"/>) the structures holding it.
    /// </summary>
    public class IUCLIDSearchSmilesParameters : IUCLIDSearchParametersData
    {
        public IUCLIDSearchSmilesParameters(string smiles, bool isSubfragmentSearch, IUCLIDSearchParams parameters)
            : base(parameters)
        {
            Smiles = smiles;
            IsSubfragmentSearch = isSubfragmentSearch;
        }

        public string Smiles { get; }

        public bool IsSubfragmentSearch { get; }
    }

    /// <summary>
    /// Searches by names.
    /// </summary>
    public class IUCLIDSearchNamesParameters : IUCLIDSearchParametersData
    {
        public IUCLIDSearchNamesParameters(IEnumerable<string> names, IUCLIDSearchParams parameters)
            : base(parameters)
        {
            Names = names.ToList();
        }

        public IReadOnlyList<string> Names { get; }
    }

    /// <summary>
    /// Searches by CAS number.
    /// </summary>
    public class IUCLIDSearchCasParameters : IUCLIDSearchParametersData
    {
        public IUCLIDSearchCasParameters(long cas, IUCLIDSearchParams parameters)
            : base(parameters)
        {
            Cas = cas;
        }

        public long Cas { get; }
    }

    /// <summary>
    /// Searches by EC number.
    /// </summary>
    public class IUCLIDSearchECParameters : IUCLIDSearchParametersData
    {
        public IUCLIDSearchECParameters(long ec, IUCLIDSearchParams parameters)
            : base(parameters)
        {
            EC = ec;
        }

        public long EC { get; }
    }

    /// <summary>
    /// Searches the constituents whose typical concentration is in a range (a bound may be missing).
    /// </summary>
    public class IUCLIDSearchTypicalConcentrationParameters : IUCLIDSearchParametersData
    {
        public IUCLIDSearchTypicalConcentrationParameters(float? minValue, float? maxValue, string unit, IUCLIDSearchParams parameters)
            : base(parameters)
        {
            MinValue = minValue;
            MaxValue = maxValue;
            Unit = unit;
        }

        public float? MinValue { get; }

        public float? MaxValue { get; }

        public string Unit { get; }
    }

    /// <summary>
    /// Searches the constituents whose concentration range overlaps a range (a bound may be missing).
    /// </summary>
    public class IUCLIDSearchConcentrationRangeParameters : IUCLIDSearchParametersData
    {
        public IUCLIDSearchConcentrationRangeParameters(float? minValue, float? maxValue, string unit, IUCLIDSearchParams parameters)
            : base(parameters)
        {
            MinValue = minValue;
            MaxValue = maxValue;
            Unit = unit;
        }

        public float? MinValue { get; }

        public float? MaxValue { get; }

        public string Unit { get; }
    }

    /// <summary>
    /// Answer to the IUCLID searches.
    /// </summary>
    public class IUCLIDSearchResult : SessionBasicResult
    {
        /// <summary>
        /// Gets or sets the chemicals found.
        /// </summary>
        public IReadOnlyList<IUCLIDTaskChem> ResultChemicals { get; set; }
    }
}
