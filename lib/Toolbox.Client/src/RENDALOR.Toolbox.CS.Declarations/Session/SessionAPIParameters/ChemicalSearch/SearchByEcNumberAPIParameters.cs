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
        /// Gets the stereo mode of the search.
        /// </summary>
        public ICondition Condition { get; }

        /// <summary>
        /// Gets the EC number without its dashes (200-001-8 is 2000018).
        /// </summary>
        public long EcNumber { get; }
    }

    /// <summary>
    /// Answer to <see cref="SearchByEcNumberAPIParameters"/>.
    /// </summary>
    public class SearchByEcNumberAPIResult : SessionBasicResult
    {
        /// <summary>
        /// Gets or sets the chemicals found.
        /// </summary>
        public IReadOnlyList<TaskChem> ResultChemicals { get; set; }
    }
}
