using System.Threading.Tasks;

namespace Toolbox.Client.Declarations.Remote
{
    /// <summary>
    /// Calls the session methods of the remote Toolbox server.
    /// </summary>
    public interface ISessionApi
    {
        Task<TResult> ExecuteSessionMethodAsync<TParameters, TResult>(TParameters parameters);

        /// <summary>
        /// Calls the session method; <paramref name="callBack"/> (may be null) carries the call's cancellation.
        /// </summary>
        Task<TResult> ExecuteSessionMethodAsync<TParameters, TResult>(TParameters parameters, SessionApiCallBack<TParameters, TResult> callBack);

        /// <summary>
        /// Calls the session method and waits for its result.
        /// </summary>
        TResult ExecuteSessionMethod<TParameters, TResult>(TParameters parameters);
    }
}
