/*
 * Asks the server, through one session method call, how relevant the given objects are to a
 * designation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.GetInfo;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.Remote;
using Toolbox.General.EndpointTree;
using Toolbox.General.Relevancy;

namespace Toolbox.Client
{
    /// <summary>
    /// The relevancy of toolbox objects for an endpoint, as the server knows it.
    /// </summary>
    public class Relevancies : IRelevancies
    {
        private readonly ISessionApi _sessionApi;

        public Relevancies(ISessionApi sessionApi)
        {
            _sessionApi = sessionApi;
        }

        /// <summary>
        /// The GUIDs are copied into a list before the call. A failed call yields an empty
        /// dictionary instead of an exception, so callers see failure and "no relevancies" alike.
        /// </summary>
        public IReadOnlyDictionary<Guid, DesignationRelevancy> GetRelevancies(IDesignation designation, IEnumerable<Guid> objectGuids)
        {
            var result = _sessionApi.ExecuteSessionMethod<SessionGetRelevanciesParameters, SessionGetRelevanciesResult>(
                new SessionGetRelevanciesParameters(designation, objectGuids.ToList()));
            return result.Success ? result.Relevancies : new Dictionary<Guid, DesignationRelevancy>();
        }
    }
}
