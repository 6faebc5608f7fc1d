namespace Toolbox.Infrastructure.EndpointSelection
{
    /// <summary>
    /// Keeps the predefined endpoint tree of the session once it was asked for (the endpoint selection's data provider).
    /// </summary>
    public interface IPredefinedEndpointTreeCacheWrapper
    {
    }
}
