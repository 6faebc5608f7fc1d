namespace Toolbox.Docking.Api.Control
{
    /// <summary>
    /// Lets a running task see whether it was cancelled.
    /// </summary>
    public interface ITbCancellationToken
    {
        bool IsCancellationRequested { get; }

        void ThrowIfCancellationRequested();
    }
}
