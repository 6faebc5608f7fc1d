using System.Collections.Generic;
using Toolbox.General.EndpointTree;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.GetInfo
{
    /// <summary>
    /// Asks for the values of one metadata label of the data of an endpoint.
    /// </summary>
    public class GetMetaDataValuesApiParameters : SessionBasicParameters
    {
        public GetMetaDataValuesApiParameters(IRigidPath rigidPath, string metadataLabel, string endpoint)
        {
            RigidPath = rigidPath;
            MetadataLabel = metadataLabel;
            Endpoint = endpoint;
        }

        /// <summary>
        /// Gets the position of the endpoint in the endpoint tree.
        /// </summary>
        public IRigidPath RigidPath { get; }

        public string MetadataLabel { get; }

        public string Endpoint { get; }
    }

    /// <summary>
    /// Answer to <see cref="GetMetaDataValuesApiParameters"/>.
    /// </summary>
    public class GetMetaDataValuesApiResult : SessionBasicResult
    {
        public IReadOnlyList<string> MetaDataValues { get; set; }
    }
}
