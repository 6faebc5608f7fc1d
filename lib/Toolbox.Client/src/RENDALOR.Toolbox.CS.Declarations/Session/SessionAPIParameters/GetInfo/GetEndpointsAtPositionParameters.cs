using System.Collections.Generic;
using Toolbox.General.EndpointTree;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.GetInfo
{
    /// <summary>
    /// Asks for the endpoints at a position of the endpoint tree and below it.
    /// </summary>
    public class GetEndpointsAtPositionParameters : SessionBasicParameters
    {
        public GetEndpointsAtPositionParameters(IRigidPath position)
        {
            Position = position;
        }

        public IRigidPath Position { get; }
    }

    /// <summary>
    /// Answer to <see cref="GetEndpointsAtPositionParameters"/>.
    /// </summary>
    public class GetEndpointsAtPositionResult : SessionBasicResult
    {
        public IReadOnlyList<string> Endpoints { get; set; }
    }
}
