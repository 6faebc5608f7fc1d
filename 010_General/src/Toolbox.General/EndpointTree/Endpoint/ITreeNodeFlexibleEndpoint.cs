/*
 * Endpoint node that adds one call returning its metadata object.
 */
using Toolbox.General.Metadata;

namespace Toolbox.General.EndpointTree.Endpoint
{
    public interface ITreeNodeFlexibleEndpoint : ITreeNodeEndpoint
    {
        IMetaData GetMetaData();
    }
}
