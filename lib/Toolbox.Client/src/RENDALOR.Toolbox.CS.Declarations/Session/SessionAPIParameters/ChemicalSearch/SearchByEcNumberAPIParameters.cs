using System.Collections.Generic;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using Toolbox.General.Server;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.ChemicalSearch
{
    /// <summary>
    /// Searches the chemicals of the server's sources by EC number.
    /// </summary>
    public class SearchByEcNumberAPIParameters : SessionBasicParameters
    {
        public SearchByEcNumberAPIParameters(ICondition condition, long ecNumber)
        {
            Condition = condition;
            EcNumber = ecNumber;
        }

        /// <summary>
        /// The stereo mode of the search.
        /// </summary>
        public ICondition Condition { get; }

        /// <summary>
        /// The EC number without its dashes (200-001-8 is 2000018).
        /// </summary>
        public long EcNumber { get; }
    }

    /// <summary>
    /// Answer to <see cref="SearchByEcNumberAPIParameters"/>.
    /// </summary>
    public class SearchByEcNumberAPIResult : SessionBasicResult
    {
        /// <summary>
        /// The chemicals found.
        /// </summary>
        public IReadOnlyList<TaskChem> ResultChemicals { get; set; }
    }
}
