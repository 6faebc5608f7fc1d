using System.Collections.Generic;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using Toolbox.General.Server;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.QueryTool
{
    /// <summary>
    /// Asks for the chemicals of a source (a database or an inventory), outside the session's documents.
    /// </summary>
    public class NonSessionSourceSubstancesIdsParameters : SessionBasicParameters
    {
        public NonSessionSourceSubstancesIdsParameters(ICondition condition, string sourceName)
        {
            Condition = condition;
            SourceName = sourceName;
        }

        /// <summary>
        /// Gets the stereo mode of the chemicals.
        /// </summary>
        public ICondition Condition { get; }

        public string SourceName { get; }
    }

    /// <summary>
    /// Answer to <see cref="NonSessionSourceSubstancesIdsParameters"/>.
    /// </summary>
    public class NonSessionSourceSubstancesIdsResult : SessionBasicResult
    {
        public IReadOnlyList<TaskChem> ChemicalIds { get; set; }
    }
}
