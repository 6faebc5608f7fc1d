using System.Collections.Generic;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using Toolbox.General.Server;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.ChemicalSearch
{
    /// <summary>
    /// Searches the chemicals of the server's sources with the structure given by a SMILES.
    /// </summary>
    public class SearchBySmilesAPIParameters : SessionBasicParameters
    {
        public SearchBySmilesAPIParameters(ICondition condition, string smiles)
        {
            Condition = condition;
            Smiles = smiles;
        }

        /// <summary>
        /// Gets the stereo mode of the search.
        /// </summary>
        public ICondition Condition { get; }

        public string Smiles { get; }
    }

    /// <summary>
    /// Answer to <see cref="SearchBySmilesAPIParameters"/>.
    /// </summary>
    public class SearchBySmilesAPIResult : SessionBasicResult
    {
        /// <summary>
        /// Gets or sets the chemicals found.
        /// </summary>
        public IReadOnlyList<TaskChem> ResultChemicals { get; set; }

        /// <summary>
        /// Gets or sets what was found, for the user.
        /// </summary>
        public string Message { get; set; }
    }
}
