/*
 * An online search engine with a display name, an integer order and a query method.
 */
namespace Toolbox.Infrastructure.Extensibility
{
    public interface IOnlineSearchEngine
    {
        string Name { get; }
        int Order { get; }

        void Search(string query, SearchEngineCapabilities searchWhat = SearchEngineCapabilities.Anything);
    }
}
