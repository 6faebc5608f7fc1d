namespace Toolbox.Docking.Api.Control
{
    /// <summary>
    /// Catalog of the Toolbox objects available to a work task.
    /// </summary>
    public interface ITbObjectCatalog
    {
    }
}
