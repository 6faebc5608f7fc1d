using System.Collections.Generic;
using Toolbox.General.EndpointTree;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.GetInfo
{
    /// <summary>
    /// Asks for the databases that hold data relevant to an endpoint.
    /// </summary>
    public class GetRelevantDatabasesAPIParameters : SessionBasicParameters
    {
        public GetRelevantDatabasesAPIParameters(RigidPath rigidPath, string endpoint)
        {
            RigidPath = rigidPath;
            Endpoint = endpoint;
        }

        /// <summary>
        /// Gets the position of the endpoint in the endpoint tree.
        /// </summary>
        public RigidPath RigidPath { get; }

        public string Endpoint { get; }
    }

    /// <summary>
    /// Answer to <see cref="GetRelevantDatabasesAPIParameters"/>.
    /// </summary>
    public class GetRelevantDatabasesAPIResult : SessionBasicResult
    {
        /// <summary>
        /// Gets or sets the names of the databases.
        /// </summary>
        public IReadOnlyList<string> Sources { get; set; }
    }
}
