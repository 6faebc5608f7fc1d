using System;
using System.Collections.Generic;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Explain
{
    /// <summary>
    /// Asks the explainer of a result for its explanation: a result of a data matrix cell (the chemical's data in the row),
    /// a profiling category of a chemical, the applicability domain of a prediction.
    /// </summary>
    public class ExplainResultAPIParameters : SessionBasicParameters
    {
        public ExplainResultAPIParameters(string explainerId, Guid? objectGuid, Guid? chemicalId, string smiles, IReadOnlyList<string> path, string caption)
        {
            ExplainerId = explainerId;
            ObjectGuid = objectGuid;
            ChemicalId = chemicalId;
            Smiles = smiles;
            Path = path;
            Caption = caption;
        }

        public string ExplainerId { get; }

        /// <summary>
        /// Gets the toolbox object (profiler, QSAR, ...) that gave the result, or null.
        /// </summary>
        public Guid? ObjectGuid { get; }

        public Guid? ChemicalId { get; }

        public string Smiles { get; }

        /// <summary>
        /// Gets the row of the data matrix the result is in, or null.
        /// </summary>
        public IReadOnlyList<string> Path { get; }

        /// <summary>
        /// Gets the result's text (a profiling category, a prediction...).
        /// </summary>
        public string Caption { get; }
    }

    /// <summary>
    /// Answer to <see cref="ExplainResultAPIParameters"/>: the explanation, one line a fact.
    /// </summary>
    public class ExplainResultAPIResult : SessionBasicResult
    {
        public List<string> Explanation { get; set; } = new List<string>();
    }
}
