using System.Collections.Generic;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.GetInfo
{
    /// <summary>
    /// Asks for a text describing each of the predictions (data points) of a list
    /// </summary>
    public class GetPredictionsTextsAPIParameters : SessionListParameters
    {
        public GetPredictionsTextsAPIParameters(List<int> dataIds, int documentId, int listId)
            : base(documentId, listId)
        {
            DataIds = dataIds;
        }

        public List<int> DataIds { get; }

        /// <summary>
        /// Name of the call, shown while it runs
        /// </summary>
        public string GetMethodName() => "Get predictions texts";
    }

    public class GetPredictionsTextsAPIResult : SessionBasicResult
    {
        /// <summary>
        /// The texts, in the order of the data ids
        /// </summary>
        public List<string> PredictionTexts { get; set; } = new List<string>();
    }
}
