using System;
using System.Collections.Generic;
using Toolbox.General.EndpointTree;
using Toolbox.General.Relevancy;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.GetInfo
{
    /// <summary>
    /// Asks how relevant each of the given toolbox objects is for an endpoint.
    /// </summary>
    public class SessionGetRelevanciesParameters : SessionBasicParameters
    {
        public SessionGetRelevanciesParameters(IDesignation designation, IReadOnlyList<Guid> objectGuids)
        {
            Designation = designation;
            ObjectGuids = objectGuids;
        }

        public IDesignation Designation { get; }

        public IReadOnlyList<Guid> ObjectGuids { get; }
    }

    /// <summary>
    /// Answer to <see cref="SessionGetRelevanciesParameters"/>.
    /// </summary>
    public class SessionGetRelevanciesResult : SessionBasicResult
    {
        public IReadOnlyDictionary<Guid, DesignationRelevancy> Relevancies { get; set; }
    }
}
