using System.Collections.Generic;
using Toolbox.General.EndpointTree;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.GetInfo
{
    /// <summary>
    /// Asks for the metadata labels of the data of an endpoint.
    /// </summary>
    public class GetMetaDataLabelsApiParameters : SessionBasicParameters
    {
        public GetMetaDataLabelsApiParameters(IRigidPath rigidPath, string endpoint)
        {
            RigidPath = rigidPath;
            Endpoint = endpoint;
        }

        /// <summary>
        /// Gets the position of the endpoint in the endpoint tree.
        /// </summary>
        public IRigidPath RigidPath { get; }

        public string Endpoint { get; }
    }

    /// <summary>
    /// Answer to <see cref="GetMetaDataLabelsApiParameters"/>.
    /// </summary>
    public class GetMetaDataLabelsApiResult : SessionBasicResult
    {
        public IReadOnlyList<string> MetaDataLabels { get; set; }
    }
}
