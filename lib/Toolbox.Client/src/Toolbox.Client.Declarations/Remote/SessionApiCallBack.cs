using System.Threading;

namespace Toolbox.Client.Declarations.Remote
{
    /// <summary>
    /// What a session call carries back to its caller's task: the parameters sent and the task's cancellation.
    /// </summary>
    public class SessionApiCallBack<TParameters, TResult>
    {
        public SessionApiCallBack(TParameters parameters, CancellationToken token)
        {
            Parameters = parameters;
            Token = token;
        }

        public TParameters Parameters { get; }

        public CancellationToken Token { get; }
    }
}
