using System.Collections.Generic;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using Toolbox.General.Server;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.ChemicalSearch
{
    /// <summary>
    /// Searches the chemicals of the server's sources by CAS number.
    /// </summary>
    public class SearchByCasAPIParameters : SessionBasicParameters
    {
        public SearchByCasAPIParameters(ICondition condition, int cas)
        {
            Condition = condition;
            Cas = cas;
        }

        /// <summary>
        /// Gets the stereo mode of the search.
        /// </summary>
        public ICondition Condition { get; }

        public int Cas { get; }
    }

    /// <summary>
    /// Answer to <see cref="SearchByCasAPIParameters"/>.
    /// </summary>
    public class SearchByCasAPIResult : SessionBasicResult
    {
        /// <summary>
        /// Gets or sets the chemicals found.
        /// </summary>
        public IReadOnlyList<TaskChem> ResultChemicals { get; set; }
    }
}
