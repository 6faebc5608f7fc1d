/*
 * Feeds endpoint selection with data: a predefined endpoint tree and, for a producer node, its
 * endpoints, its metadata keys (the only asynchronous call), the values of one key for a list of
 * endpoint names, and default key groups.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Toolbox.General.EndpointTree.Endpoint;
using Toolbox.General.EndpointTree;

namespace Toolbox.Infrastructure.EndpointSelection
{
    public interface ISelectEndpointDataProvider 
    {
        IEnumerable<ITreeNodePredefinedEndpoint> GetPredefinedTree();

        IEnumerable<string> GetEndpoints(ITreeNodeEndpoint producer);

        Task<IEnumerable<string>> GetMetadataKeys(ITreeNodeEndpoint producer, string onlyForEndpoint="");

        IEnumerable<string> GetMetadataValues(ITreeNodeEndpoint producer, List<string> endpoint, string metaKey);

        IReadOnlyList<IReadOnlyList<string>> GetDefaultMetadataKeys(ITreeNodeEndpoint producer);
    }
}
