using System.Collections.Generic;
using RENDALOR.Queries.Definitions.DataQuery;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.DatabaseReliability
{
    /// <summary>
    /// Asks for the endpoint tree of the data of the sources named, each endpoint ending in the sources holding data for it.
    /// </summary>
    public class GetEndpointPathTreeForGivenDataSourcesParameters : SessionBasicParameters
    {
        public GetEndpointPathTreeForGivenDataSourcesParameters(List<string> dataSources)
        {
            DataSources = dataSources;
        }

        public List<string> DataSources { get; }
    }

    public class GetEndpointPathTreeForGivenDataSourcesResult : SessionBasicResult
    {
        public List<PathTreeNode> Tree { get; set; } = new List<PathTreeNode>();
    }
}
