using System.Collections.Generic;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using Toolbox.General.Server;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.ChemicalSearch
{
    /// <summary>
    /// Searches the chemicals of the server's sources that hold the SMARTS pattern.
    /// </summary>
    public class SearchBySmartsAPIParameters : SessionBasicParameters
    {
        public SearchBySmartsAPIParameters(ICondition condition, string smarts)
        {
            Condition = condition;
            Smarts = smarts;
        }

        /// <summary>
        /// Gets the stereo mode of the search.
        /// </summary>
        public ICondition Condition { get; }

        public string Smarts { get; }
    }

    /// <summary>
    /// Answer to <see cref="SearchBySmartsAPIParameters"/>.
    /// </summary>
    public class SearchBySmartsAPIResult : SessionBasicResult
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
