using System.Collections.Generic;
using RENDALOR.UoM.Interfaces;
using Toolbox.General.EndpointTree;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Data
{
    /// <summary>
    /// Asks for the units of the data at a position of the endpoint tree.
    /// </summary>
    public class GetDataUnitsForPathApiParameters : SessionBasicParameters
    {
        public GetDataUnitsForPathApiParameters(IRigidPath position, string endpoint)
        {
            Position = position;
            Endpoint = endpoint;
        }

        public IRigidPath Position { get; }

        public string Endpoint { get; }
    }

    /// <summary>
    /// Answer to <see cref="GetDataUnitsForPathApiParameters"/>.
    /// </summary>
    public class GetDataUnitsForPathApiResult : SessionBasicResult
    {
        public IReadOnlyList<IUnitInfo> Units { get; set; }
    }
}
