/*
 * Flexible endpoint whose metadata is exposed as numeric data metadata.
 */
using Toolbox.General.Metadata;

namespace Toolbox.General.EndpointTree.Endpoint
{
    public interface ITreeNodeNumMetadata : ITreeNodeFlexibleEndpoint
    {
        IDataMetaData NumMetaData { get; }
    }
}
