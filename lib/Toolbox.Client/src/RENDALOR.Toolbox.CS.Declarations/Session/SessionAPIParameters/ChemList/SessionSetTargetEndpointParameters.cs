using Toolbox.General.EndpointTree;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.ChemList
{
    /// <summary>
    /// Sets (or, with a null endpoint, clears) the target endpoint of a list, and of the lists below it when asked.
    /// </summary>
    public class SessionSetTargetEndpointParameters : SessionListParameters
    {
        public SessionSetTargetEndpointParameters(int documentId, int listId, DesignationOrderedWithRelevant endpoint, bool applyToChildren = false)
            : base(documentId, listId)
        {
            Endpoint = endpoint;
            ApplyToChildren = applyToChildren;
        }

        public DesignationOrderedWithRelevant Endpoint { get; }

        public bool ApplyToChildren { get; }
    }

    /// <summary>
    /// Answer to <see cref="SessionSetTargetEndpointParameters"/>.
    /// </summary>
    public class SessionSetTargetEndpointResult : SessionBasicResult
    {
    }
}
