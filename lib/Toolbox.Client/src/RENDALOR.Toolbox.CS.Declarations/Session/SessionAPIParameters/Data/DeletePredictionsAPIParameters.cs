using System;
using System.Collections.Generic;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Data
{
    /// <summary>
    /// Deletes predictions of a chemical.
    /// </summary>
    public class DeletePredictionsAPIParameters : SessionBasicParameters
    {
        public DeletePredictionsAPIParameters(Guid chemicalId, IReadOnlyList<int> predictionIds)
        {
            ChemicalId = chemicalId;
            PredictionIds = predictionIds;
        }

        public Guid ChemicalId { get; }

        public IReadOnlyList<int> PredictionIds { get; }
    }

    /// <summary>
    /// Answer to <see cref="DeletePredictionsAPIParameters"/>: the ids of the predictions deleted.
    /// </summary>
    public class DeletePredictionsAPIResult : SessionBasicResult
    {
        public List<int> DeletedPredictionIds { get; set; } = new List<int>();
    }
}
