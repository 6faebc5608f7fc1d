namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.InputSearch
{
    /// <summary>
    /// How a chemical of a search or file result was found.
    /// </summary>
    public enum ChemicalDiscoverMethod
    {
        /// <summary>Found in a source from the record read.</summary>
        Read,

        /// <summary>Made from the record itself (not found in a source).</summary>
        Manual
    }

    /// <summary>
    /// Whether the chemical found is the one searched for.
    /// </summary>
    public enum ChemicalSelection
    {
        StructurallyIdentical,
        StructurallyNonIdentical
    }

    /// <summary>
    /// The state of one chemical of a search or file result: the record it came from and how it was found.
    /// </summary>
    public class ChemicalStatus
    {
        /// <summary>Gets or sets the index of the record in the file or query that gave the chemical.</summary>
        public int IndexInFile { get; set; }

        /// <summary>Gets or sets the index of the chemical in the result list.</summary>
        public int IndexInChemList { get; set; }

        public ChemicalDiscoverMethod DiscoverMethod { get; set; }

        public ChemicalSelection SelectStatus { get; set; }
    }
}
