using System.Threading.Tasks;

namespace Toolbox.Client.Declarations.Remote
{
    /// <summary>
    /// Calls the session methods of the remote Toolbox server
    /// </summary>
    public interface ISessionApi
    {
        Task<TResult> ExecuteSessionMethodAsync<TParameters, TResult>(TParameters parameters);
    }
}
