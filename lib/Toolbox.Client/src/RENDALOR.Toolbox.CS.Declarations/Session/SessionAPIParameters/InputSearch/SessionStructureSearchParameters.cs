using System.Collections.Generic;
using RENDALOR.Toolbox.CS.Declarations.Substance;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.InputSearch
{
    /// <summary>
    /// Searches the chemicals of the session's sources whose structure is the SMILES given.
    /// </summary>
    public class SessionSmilesSearchParameters : SessionListParameters
    {
        /// <param name="smiles">The structure searched.</param>
        /// <param name="ignoreStereo">True to match the structure without its stereo marks.</param>
        /// <param name="documentId">The document searched for.</param>
        /// <param name="caption">Caption of the search.</param>
        /// <param name="addToDocument">True when the result goes into the document.</param>
        public SessionSmilesSearchParameters(string smiles, bool ignoreStereo, int documentId, string caption, bool addToDocument)
            : base(documentId, -1)
        {
            Smiles = smiles;
            IgnoreStereo = ignoreStereo;
            Caption = caption;
            AddToDocument = addToDocument;
        }

        public string Smiles { get; }

        public bool IgnoreStereo { get; }

        public string Caption { get; }

        public bool AddToDocument { get; }
    }

    /// <summary>
    /// Answer to <see cref="SessionSmilesSearchParameters"/>: the chemicals found.
    /// </summary>
    public class SessionSmilesSearchResult : SessionBasicResult
    {
        public IReadOnlyList<ChemicalRef> ChemicalList { get; set; }

        /// <summary>Gets or sets a value indicating whether the searched structure was added as a chemical of its own.</summary>
        public bool SearchSmilesAdded { get; set; }
    }

    /// <summary>
    /// Searches the chemicals of the session's sources that hold the substructure (SMARTS) given.
    /// </summary>
    public class SessionSmartsSearchRequest : SessionListParameters
    {
        public SessionSmartsSearchRequest(string smarts, int documentId, string caption)
            : base(documentId, -1)
        {
            Smarts = smarts;
            Caption = caption;
        }

        public string Smarts { get; }

        public string Caption { get; }
    }

    /// <summary>
    /// Answer to <see cref="SessionSmartsSearchRequest"/>: the chemicals found and how each was found.
    /// </summary>
    public class SessionSmartsSearchResult : SessionBasicResult
    {
        public IReadOnlyList<ChemicalRef> ChemicalList { get; set; }

        public IReadOnlyList<ChemicalStatus> ChemicalStatuses { get; set; }

        /// <summary>Gets or sets the query searched.</summary>
        public string SearchQuery { get; set; }

        /// <summary>Gets or sets the list chosen from the chemicals found (kept by the dialog that ran the search).</summary>
        public global::Toolbox.Client.Declarations.IChemicalList ChemList { get; set; }

        /// <summary>Gets or sets the chemicals of <see cref="ChemList"/> chosen.</summary>
        public List<int> SelectedIndexes { get; set; }
    }

    /// <summary>
    /// Searches the chemicals of the session's sources that have the identifier given (a chemical id or an IUCLID id).
    /// </summary>
    public class SessionCustomIdSearchParameters : SessionListParameters
    {
        public SessionCustomIdSearchParameters(int documentId, string idName, string idValue, bool anyIdType)
            : base(documentId, -1)
        {
            IdName = idName;
            IdValue = idValue;
            AnyIdType = anyIdType;
        }

        /// <summary>Gets the kind of identifier (its name).</summary>
        public string IdName { get; }

        public string IdValue { get; }

        /// <summary>Gets a value indicating whether to match the value under any kind of identifier.</summary>
        public bool AnyIdType { get; }
    }
}
