// Stands in for the remote Toolbox server. It is not a rebuild of the server: it answers in process the
// session calls that the client's actions make, from the chemical store (Store.json) and the session's documents.
// A call it does not handle gets a failed result whose message names the call.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Documents;
using Toolbox.Client.Declarations.Remote;
using Toolbox.General;

namespace ToolboxServer
{
    /// <summary>
    /// The Toolbox server stand-in: one session, answered in process. Each session call is answered by the
    /// method <c>Answer</c> whose one parameter has the call's parameter type (one file per group of calls).
    /// </summary>
    public partial class ToolboxServer : ISessionApi
    {
        private readonly object _sessionLock = new object();
        private readonly Dictionary<int, SessionDocument> _documents = new Dictionary<int, SessionDocument>();
        private int _nextId = 1;

        public ToolboxServer()
            : this(ChemicalStore.Load())
        {
        }

        public ToolboxServer(ChemicalStore store)
        {
            Store = store;
        }

        public ChemicalStore Store { get; }

        public Task<TResult> ExecuteSessionMethodAsync<TParameters, TResult>(TParameters parameters)
        {
            return ExecuteSessionMethodAsync<TParameters, TResult>(parameters, null);
        }

        public Task<TResult> ExecuteSessionMethodAsync<TParameters, TResult>(TParameters parameters, SessionApiCallBack<TParameters, TResult> callBack)
        {
            var token = callBack?.Token ?? CancellationToken.None;
            return Task.Run(() => ExecuteSessionMethod<TParameters, TResult>(parameters), token);
        }

        public TResult ExecuteSessionMethod<TParameters, TResult>(TParameters parameters)
        {
            var answer = GetType().GetMethod("Answer", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(TParameters) }, null);
            if (answer == null || !typeof(TResult).IsAssignableFrom(answer.ReturnType))
            {
                return Failed<TResult>($"The Toolbox server does not handle the session call {typeof(TParameters).Name}.");
            }

            try
            {
                lock (_sessionLock)
                {
                    return (TResult)answer.Invoke(this, new object[] { parameters });
                }
            }
            catch (TargetInvocationException e)
            {
                return Failed<TResult>($"{typeof(TParameters).Name} failed: {e.InnerException?.Message}");
            }
        }

        /// <summary>
        /// A failed result of the call, with its message.
        /// </summary>
        private static TResult Failed<TResult>(string message)
        {
            var result = Activator.CreateInstance(typeof(TResult), true);
            if (result is not SessionBasicResult basicResult)
            {
                throw new NotSupportedException(message);
            }

            basicResult.Success = false;
            basicResult.ErrorMessage = message;
            return (TResult)result;
        }

        private static TResult Failed<TResult>(TResult result, string message) where TResult : SessionBasicResult
        {
            result.Success = false;
            result.ErrorMessage = message;
            return result;
        }

        /// <summary>
        /// A document of the session: its own list record and its lists, parents before children.
        /// </summary>
        private class SessionDocument
        {
            public SessionListInfo Root { get; set; }

            public StereoMode StereoMode { get; set; }

            public List<SessionListInfo> Lists { get; } = new List<SessionListInfo>();
        }
    }
}
