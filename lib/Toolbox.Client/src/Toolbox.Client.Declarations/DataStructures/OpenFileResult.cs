using System.Collections.Generic;

namespace Toolbox.Client.Declarations.DataStructures
{
    /// <summary>
    /// The result of reading a file of chemicals into a document.
    /// </summary>
    public class OpenFileResult
    {
        /// <summary>Gets or sets a value indicating whether the user chose no file.</summary>
        public bool UserCanceled { get; set; }

        /// <summary>Gets or sets the list made of the chemicals read, null when none was made.</summary>
        public IChemicalList OpenedList { get; set; }

        /// <summary>Gets or sets the file read.</summary>
        public string FileName { get; set; }

        /// <summary>Gets or sets the records of the file that matched no chemical.</summary>
        public List<string> NotFound { get; set; } = new List<string>();
    }

    /// <summary>
    /// The result of a query tool search.
    /// </summary>
    public class QuerySearchResult
    {
        /// <summary>Gets or sets the list of the chemicals found.</summary>
        public IChemicalList Chemicals { get; set; }

        public bool Sucess { get; set; }

        /// <summary>Gets or sets the number of data points gathered.</summary>
        public int DatCount { get; set; }

        /// <summary>Gets or sets the number of chemicals that got data.</summary>
        public int ChemsWithData { get; set; }

        /// <summary>Gets or sets how the gathered data was transformed ("0": not).</summary>
        public string DataAugmentationStatus { get; set; }
    }
}
