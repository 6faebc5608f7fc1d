namespace Toolbox.Modules.Input
{
    /// <summary>
    ///     Input modes for substance input as they are used to specify
    ///     an input device and transfer their input data to the search engine.
    /// </summary>
    public enum InputMethod
    {
        /// <summary>
        /// Search by CAS number.
        /// </summary>
        CAS,

        /// <summary>
        /// Search by name.
        /// </summary>
        Name,

        /// <summary>Search by SMILES-notation</summary>
        SMILES,

        /// <summary>Search by SMARTS-notation</summary>
        SMARTS,

        /// <summary>Search by loaded substance file(Chemical List and, e.g., TSV files)</summary>
        Substance,

        /// <summary>Search all databases</summary>
        Database,

        /// <summary>Search IPC inventory</summary>
        Inventory,

        /// <summary>Search metabolite database</summary>
        MetaboliteDatabase,

        /// <summary>Search file with multiple substances or structures</summary>
        File
    }

    /// <summary>
    /// Search modes for the IUCLID substance dialog.
    /// </summary>
    public enum IUCLIDSearchMode
    {
        /// <summary>
        /// The EndpointSimpleSearch object
        /// </summary>
        Simple,

        /// <summary>
        /// Members are numbered implicitly from zero, so Simple is 0, Advanced 1 and Toolbox 2.
        /// Inserting or reordering members shifts these numbers for any code that casts or stores
        /// them as integers.
        /// </summary>
        Advanced,

        Toolbox
    }
}
