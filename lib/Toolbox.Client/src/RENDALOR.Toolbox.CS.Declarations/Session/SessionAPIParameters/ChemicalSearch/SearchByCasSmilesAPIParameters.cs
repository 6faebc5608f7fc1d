using System.Collections.Generic;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using Toolbox.General.Server;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.ChemicalSearch
{
    /// <summary>
    /// Searches the chemicals of the server's sources that have both the CAS number and the structure.
    /// </summary>
    public class SearchByCasSmilesAPIParameters : SessionBasicParameters
    {
        public SearchByCasSmilesAPIParameters(ICondition condition, int cas, string smiles)
        {
            Condition = condition;
            Cas = cas;
            Smiles = smiles;
        }

        /// <summary>
        /// Gets the stereo mode of the search.
        /// </summary>
        public ICondition Condition { get; }

        public int Cas { get; }

        public string Smiles { get; }
    }

    /// <summary>
    /// Answer to <see cref="SearchByCasSmilesAPIParameters"/>.
    /// </summary>
    public class SearchByCasSmilesAPIResult : SessionBasicResult
    {
        /// <summary>
        /// Gets or sets the chemicals found.
        /// </summary>
        public IReadOnlyList<TaskChem> ResultChemicals { get; set; }
    }
}
