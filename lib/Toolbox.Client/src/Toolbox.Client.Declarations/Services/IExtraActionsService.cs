namespace Toolbox.Client.Declarations.Services
{
    /// <summary>
    /// Runs the extra actions that toolbox objects offer
    /// </summary>
    public interface IExtraActionsService
    {
    }
}
