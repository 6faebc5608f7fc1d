using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.Queries.Definitions.DataQuery;
using RENDALOR.SearchQuery.IUCLID;
using RENDALOR.SearchQuery.IUCLID.Identifiers;
using RENDALOR.Toolbox.IUCLID.Models;
using Toolbox.Controls.IUCLID.Search.Declarations;

namespace Toolbox.Controls.IUCLID.Search.Simple
{
    /// <summary>
    /// What a simple IUCLID search looks for.
    /// </summary>
    public enum SimpleSearchType
    {
        CASNumber,
        EC,
        Structure,
        ChemicalName
    }

    /// <summary>
    /// An option of a simple IUCLID search (the entities, roles and substance types searched).
    /// </summary>
    public class SimpleSearchOption
    {
        public SimpleSearchOption(string name, bool isChecked)
        {
            Name = name;
            IsChecked = isChecked;
        }

        public string Name { get; }

        public bool IsChecked { get; set; }
    }

    /// <summary>
    /// An endpoint of the IUCLID section tree that a simple search may ask data for.
    /// </summary>
    public class SimpleSearchEndpoint
    {
        public SimpleSearchEndpoint(string displayName, string searchValue)
        {
            DisplayName = displayName;
            SearchValue = searchValue;
        }

        public string DisplayName { get; }

        public string SearchValue { get; }

        public override string ToString() => DisplayName;
    }

    /// <summary>
    /// The input of a simple IUCLID search: one identifier of the substance, the options, and the data asked for.
    /// </summary>
    public class SimpleSearchModel
    {
        /// <summary>The choice that does not restrict a field.</summary>
        public const string AnyChoice = "Any";

        /// <summary>The choice that restricts a field to several values (the ..Combo lists).</summary>
        public const string MultipleSelectionChoice = "Multiple";

        public SimpleSearchModel(IuclidSectionTree endpointTree)
        {
            EndpointTree = endpointTree;
            ApplyDefaultSettings = true;
        }

        public IuclidSectionTree EndpointTree { get; }

        /// <summary>
        /// Gets or sets a value indicating whether to check the usual options: data sets and dossiers, the substance in any role, any substance type.
        /// </summary>
        public bool ApplyDefaultSettings
        {
            get => AllOptions.Count > 0;
            set
            {
                AllOptions.Clear();
                if (!value)
                {
                    return;
                }

                foreach (var name in new[] { "Dataset", "Dossier", "RepresentativeSubstance", "Constituent", "Impurity", "Additive", "TestMaterial", "AnySubstanceType" })
                {
                    AllOptions.Add(new SimpleSearchOption("SimpleSearchModel.OptionName_" + name, true));
                }
            }
        }

        public List<SimpleSearchOption> AllOptions { get; } = new List<SimpleSearchOption>();

        public SimpleSearchType SearchType { get; set; }

        public string CAS { get; set; }

        public string ECNumber { get; set; }

        public string StructureQuery { get; set; }

        /// <summary>Gets or sets a value indicating whether to search the structure as a fragment.</summary>
        public bool IsFragment { get; set; }

        public string ChemicalName { get; set; }

        public SimpleSearchEndpoint SelectedEndpoint { get; set; }

        public string SelectedTypeOfInformation { get; set; } = AnyChoice;

        public List<string> SelectedTypeOfInformationCombo { get; set; } = new List<string>();

        public string SelectedAdequacyOfStudy { get; set; } = AnyChoice;

        public List<string> SelectedAdequacyOfStudyCombo { get; set; } = new List<string>();

        public string SelectedReliability { get; set; } = AnyChoice;

        public List<string> SelectedReliabilityCombo { get; set; } = new List<string>();
    }
}

namespace Toolbox.Controls.IUCLID.Search.Declarations
{
    /// <summary>
    /// The substance an advanced IUCLID search describes.
    /// </summary>
    public class Substance
    {
        public long Cas { get; set; }

        public List<string> Names { get; set; } = new List<string>();

        public string Smiles { get; set; }

        public bool IsFragment { get; set; }
    }

    /// <summary>
    /// An advanced IUCLID search: the substance, and the data it must have (null: none asked).
    /// </summary>
    public class SubstanceAndDataQuery
    {
        public Substance StruturalSearch { get; set; } = new Substance();

        public DataQuery DataSearch { get; set; }
    }
}

namespace Toolbox.Controls.IUCLID.Search.Declarations.ToQuery
{
    /// <summary>
    /// Turns the substance of an advanced search into the IUCLID query and back.
    /// </summary>
    public class SubstanceToCompositionQuery
    {
        public SearchQueryIUCLID ToSearchQuery(Substance substance, IEnumerable<Guid> databases)
        {
            var identifiers = new StructuralIdentifiers();
            if (substance.Cas > 0)
            {
                identifiers.Identifiers.Add(new CasIdentifier { Cas = substance.Cas });
            }

            if (substance.Names.Count > 0)
            {
                identifiers.Identifiers.Add(new NamesIdentifier { Names = substance.Names.ToList() });
            }

            if (!string.IsNullOrWhiteSpace(substance.Smiles))
            {
                identifiers.Identifiers.Add(new SmilesIdentifier { Smiles = substance.Smiles, IsSubfragmentSearch = substance.IsFragment });
            }

            return new SearchQueryIUCLID(new SearchSubstance(true) { SubstanceIdentifiers = identifiers, Databases = databases.ToList() });
        }

        public Substance ToSubstance(SearchSubstance query)
        {
            var identifiers = query?.SubstanceIdentifiers?.Identifiers ?? new List<SearchElementBase>();
            var smiles = identifiers.OfType<SmilesIdentifier>().FirstOrDefault();
            return new Substance
            {
                Cas = identifiers.OfType<CasIdentifier>().FirstOrDefault()?.Cas ?? 0,
                Names = identifiers.OfType<NamesIdentifier>().SelectMany(n => n.Names).ToList(),
                Smiles = smiles?.Smiles,
                IsFragment = smiles?.IsSubfragmentSearch ?? false
            };
        }
    }
}
