/*
 * Metadata listing which kinds of query a search engine supports.
 */
namespace Toolbox.Infrastructure.Extensibility
{
    public interface IOnlineSearchEngineMetadata
    {
        SearchEngineCapabilities[] Capabilities { get; }
    }
}
