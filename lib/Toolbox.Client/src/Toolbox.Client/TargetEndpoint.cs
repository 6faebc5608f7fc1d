using System.Collections.Generic;
using Toolbox.Client.Declarations;
using Toolbox.General.EndpointTree.Endpoint;

namespace Toolbox.Client
{
    /// <summary>
    /// The target endpoint of a list: the row of the endpoint tree and the rows relevant to it.
    /// </summary>
    public class TargetEndpoint : ITargetEndpoint
    {
        public TargetEndpoint(IResultProducer producer, IEnumerable<ITreeNodeEndpoint> relevantProducers)
        {
            Producer = producer;
            RelevantProducers = relevantProducers;
        }

        public IResultProducer Producer { get; }

        public IEnumerable<ITreeNodeEndpoint> RelevantProducers { get; }
    }
}
