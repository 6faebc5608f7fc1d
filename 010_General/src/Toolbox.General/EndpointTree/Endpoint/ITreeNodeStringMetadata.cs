/*
 * Flexible endpoint whose metadata is exposed as string metadata.
 */
using Toolbox.General.Metadata;

namespace Toolbox.General.EndpointTree.Endpoint
{
    public interface ITreeNodeStringMetadata : ITreeNodeFlexibleEndpoint
    {
        IStringMetaData StringMetaData { get; }
    }
}
