using System.Threading;
using Toolbox.Client.Declarations;

namespace Toolbox.Client
{
    /// <summary>
    /// A session call running as a task of a document or list, with the caption shown while it runs.
    /// </summary>
    public class ClientTask
    {
        private readonly CancellationTokenSource _cancellationSource;

        public ClientTask(string caption, IDocument document, IChemicalList list, bool cancelable, CancellationTokenSource cancellationSource)
        {
            Caption = caption;
            Document = document;
            List = list;
            Cancelable = cancelable;
            _cancellationSource = cancellationSource;
        }

        public string Caption { get; }

        public IDocument Document { get; }

        public IChemicalList List { get; }

        public bool Cancelable { get; }

        /// <summary>
        /// Cancels the task if it may be cancelled.
        /// </summary>
        public void Cancel()
        {
            if (Cancelable)
            {
                _cancellationSource.Cancel();
            }
        }
    }
}
