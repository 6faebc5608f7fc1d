using System.Collections.Generic;

namespace Toolbox.Client.Declarations.DataStructures
{
    /// <summary>
    /// The result of reading a file of chemicals into a document
    /// </summary>
    public class OpenFileResult
    {
        /// <summary>True when the user chose no file</summary>
        public bool UserCanceled { get; set; }

        /// <summary>The list made of the chemicals read, null when none was made</summary>
        public IChemicalList OpenedList { get; set; }

        /// <summary>The file read</summary>
        public string FileName { get; set; }

        /// <summary>The records of the file that matched no chemical</summary>
        public List<string> NotFound { get; set; } = new List<string>();
    }

    /// <summary>
    /// The result of a query tool search
    /// </summary>
    public class QuerySearchResult
    {
        /// <summary>The list of the chemicals found</summary>
        public IChemicalList Chemicals { get; set; }

        public bool Sucess { get; set; }

        /// <summary>Number of data points gathered</summary>
        public int DatCount { get; set; }

        /// <summary>Number of chemicals that got data</summary>
        public int ChemsWithData { get; set; }

        /// <summary>How the gathered data was transformed ("0": not)</summary>
        public string DataAugmentationStatus { get; set; }
    }
}
