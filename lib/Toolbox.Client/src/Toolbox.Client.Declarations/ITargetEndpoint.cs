using System.Collections.Generic;
using Toolbox.General.EndpointTree.Endpoint;

namespace Toolbox.Client.Declarations
{
    /// <summary>
    /// The target endpoint of a chemical list.
    /// </summary>
    public interface ITargetEndpoint
    {
        IResultProducer Producer { get; }

        IEnumerable<ITreeNodeEndpoint> RelevantProducers { get; }
    }
}
