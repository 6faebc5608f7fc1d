using System.Threading;
using System.Threading.Tasks;

namespace Toolbox.Client.Declarations.RemoteClients
{
    /// <summary>
    /// Runs session calls as tasks of a document or list.
    /// </summary>
    public interface IExecuteSessionAction
    {
        /// <summary>
        /// Executes a session API call as a task of the document/list, showing <paramref name="caption"/> while it runs.
        /// </summary>
        Task<TResult> ExecuteSessionActionAsync<TParameters, TResult>(string caption, IDocument document, IChemicalList list,
            TParameters parameters, bool cancelable = false, CancellationTokenSource cancellationSource = null);
    }
}
