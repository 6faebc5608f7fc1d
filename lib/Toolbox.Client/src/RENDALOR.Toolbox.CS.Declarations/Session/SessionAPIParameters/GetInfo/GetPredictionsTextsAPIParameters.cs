using System.Collections.Generic;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.GetInfo
{
    /// <summary>
    /// Asks for the texts that describe predictions (value, approach, chemicals used) to let the user choose among them.
    /// </summary>
    public class GetPredictionsTextsAPIParameters : SessionListParameters
    {
        /// <param name="predictionIds">The data ids of the predictions.</param>
        public GetPredictionsTextsAPIParameters(List<int> predictionIds, int documentId, int listId)
            : base(documentId, listId)
        {
            PredictionIds = predictionIds;
        }

        public List<int> PredictionIds { get; }
    }

    /// <summary>
    /// Answer to <see cref="GetPredictionsTextsAPIParameters"/>: one text a prediction, in the order asked.
    /// </summary>
    public class GetPredictionsTextsAPIResult : SessionBasicResult
    {
        public List<string> PredictionTexts { get; set; }
    }
}
