/*
 * Adapts a .NET CancellationToken to the ITbCancellationToken interface, passing the cancellation
 * check and the throw call straight through to the wrapped token, which Token also returns
 * unchanged.
 */
using Toolbox.Docking.Api.Control;
using System.Threading;

namespace ClientServer.Server
{
    public class ClientCancellationToken : ITbCancellationToken
    {
        private CancellationToken _token;

        public ClientCancellationToken(CancellationToken token)
        {
            this._token = token;
        }

        public CancellationToken Token { get => _token; }

        public bool IsCancellationRequested { get => _token.IsCancellationRequested; }

        public void ThrowIfCancellationRequested()
        {
            _token.ThrowIfCancellationRequested();
        }
    }
}
