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
        /// The stereo mode of the search.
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
        /// The chemicals found.
        /// </summary>
        public IReadOnlyList<TaskChem> ResultChemicals { get; set; }
    }
}
