using Toolbox.General.EndpointTree;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.ChemList
{
    /// <summary>
    /// Sets (or, with a null endpoint, clears) the target endpoint of a list.
    /// </summary>
    public class SessionSetTargetEndpointParameters : SessionListParameters
    {
        public SessionSetTargetEndpointParameters(int documentId, int listId, DesignationOrderedWithRelevant endpoint)
            : base(documentId, listId)
        {
            Endpoint = endpoint;
        }

        public DesignationOrderedWithRelevant Endpoint { get; }
    }

    /// <summary>
    /// Answer to <see cref="SessionSetTargetEndpointParameters"/>.
    /// </summary>
    public class SessionSetTargetEndpointResult : SessionBasicResult
    {
    }
}
