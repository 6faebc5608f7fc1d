namespace Toolbox.Client.Declarations.Services
{
    /// <summary>
    /// The options of the gap filling's descriptors as the client and the server know them.
    /// </summary>
    public interface IExecuteOptionsService
    {
    }
}
