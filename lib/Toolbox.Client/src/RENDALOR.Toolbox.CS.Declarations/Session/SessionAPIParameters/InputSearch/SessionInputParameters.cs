using System.Collections.Generic;
using RENDALOR.SearchTree;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using Toolbox.General.Substance;
using Toolbox.General.Substance.QA;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.InputSearch
{
    /// <summary>
    /// Puts all chemicals of a data source (database, metabolite database, inventory) into a list of the document.
    /// </summary>
    public class SessionOpenSourceParameters : SessionListParameters
    {
        public SessionOpenSourceParameters(int documentId, string sourceName, SubstanceSourceType sourceType, bool addToDocument)
            : base(documentId, -1)
        {
            SourceName = sourceName;
            SourceType = sourceType;
            AddToDocument = addToDocument;
        }

        public string SourceName { get; }

        public SubstanceSourceType SourceType { get; }

        /// <summary>Gets a value that is false to get the chemicals without making a list of them.</summary>
        public bool AddToDocument { get; }
    }

    /// <summary>
    /// Opens the database kept in a directory as a source of the session.
    /// </summary>
    public class SessionOpenDatabaseParameters : SessionBasicParameters
    {
        public SessionOpenDatabaseParameters(string directory)
        {
            Directory = directory;
        }

        public string Directory { get; }
    }

    /// <summary>
    /// Answer to <see cref="SessionOpenDatabaseParameters"/>: the caption of the database opened.
    /// </summary>
    public class SessionOpenDatabaseResult : SessionBasicResult
    {
        public string Caption { get; set; }
    }

    /// <summary>
    /// Matches the records read from a file (a CAS number, a name or a SMILES each) with the chemicals of the
    /// session's sources and puts those found into a list of the document.
    /// </summary>
    public class SessionReadChemicalsParameters : SessionListParameters
    {
        public SessionReadChemicalsParameters(int documentId, string caption, IReadOnlyList<string> records)
            : base(documentId, -1)
        {
            Caption = caption;
            Records = records;
        }

        public string Caption { get; }

        public IReadOnlyList<string> Records { get; }
    }

    /// <summary>
    /// Answer to <see cref="SessionReadChemicalsParameters"/>: the list made and the record each chemical came from.
    /// </summary>
    public class SessionReadChemicalsResult : SessionSearchResult
    {
        public IReadOnlyList<ChemicalStatus> ChemicalStatuses { get; set; }

        /// <summary>Gets or sets the records that matched no chemical.</summary>
        public IReadOnlyList<string> NotFound { get; set; }
    }

    /// <summary>
    /// Runs a query tool search over the session's sources (or over the chemicals of a list) and puts the chemicals found into a list of the document.
    /// </summary>
    public class SessionQuerySearchParameters : SessionListParameters
    {
        /// <param name="documentId">The document that gets the list.</param>
        /// <param name="listId">The list searched in, -1 for the session's sources.</param>
        /// <param name="caption">Caption of the list made.</param>
        /// <param name="search">The search.</param>
        public SessionQuerySearchParameters(int documentId, int listId, string caption, SearchGraph search)
            : base(documentId, listId)
        {
            Caption = caption;
            Search = search;
        }

        public string Caption { get; }

        public SearchGraph Search { get; }
    }

    /// <summary>
    /// Answer to <see cref="SessionQuerySearchParameters"/>.
    /// </summary>
    public class SessionQuerySearchResult : SessionSearchResult
    {
        /// <summary>Gets or sets the number of data points of the chemicals found that the search's data queries matched.</summary>
        public int DataPointCount { get; set; }

        public int ChemicalsWithData { get; set; }
    }

    /// <summary>
    /// Tells whether the quantities of a substance's composition are consistent.
    /// </summary>
    public class ValidateInputSubstanceQuantitiesAPIParameters : SessionListParameters
    {
        public ValidateInputSubstanceQuantitiesAPIParameters(int documentId, InputSubstance substance)
            : base(documentId, -1)
        {
            Substance = substance;
        }

        public InputSubstance Substance { get; }
    }

    /// <summary>
    /// Answer to <see cref="ValidateInputSubstanceQuantitiesAPIParameters"/>: what is wrong, empty when nothing.
    /// </summary>
    public class ValidateInputSubstanceQuantitiesAPIResult : SessionBasicResult
    {
        public string Report { get; set; }
    }

    /// <summary>
    /// Searches the chemicals of the session's sources that are the substance defined (its constituents).
    /// </summary>
    public class SessionInputSubstanceSearchParameter : SessionListParameters
    {
        /// <summary>
        /// The activity under which the chemicals found are chosen.
        /// </summary>
        public const string DefineSubstanceChemListActivity = "Define substance";

        public SessionInputSubstanceSearchParameter(InputSubstance substance, int documentId, string caption)
            : base(documentId, -1)
        {
            Substance = substance;
            Caption = caption;
        }

        public InputSubstance Substance { get; }

        public string Caption { get; }
    }

    /// <summary>
    /// Answer to <see cref="SessionInputSubstanceSearchParameter"/>: the chemicals found.
    /// </summary>
    public class SessionInputSubstanceSearchResult : SessionBasicResult
    {
        public IReadOnlyList<ChemicalRef> ChemicalList { get; set; }
    }

    /// <summary>
    /// Asks for the identifiers that chemicals can be searched by.
    /// </summary>
    public class SessionGetIdentifiersParameters : SessionBasicParameters
    {
    }

    /// <summary>
    /// Answer to <see cref="SessionGetIdentifiersParameters"/>.
    /// </summary>
    public class SessionGetIdentifiersResult : SessionBasicResult
    {
        public IReadOnlyList<string> Identifiers { get; set; }
    }
}
