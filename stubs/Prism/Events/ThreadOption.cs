// Stands in for the Prism library (Prism.Events.ThreadOption), which NuGet does not serve here.
namespace Prism.Events
{
    /// <summary>
    /// Thread on which a subscriber is called when the event is published.
    /// </summary>
    public enum ThreadOption
    {
        /// <summary>The call is made on the thread that publishes the event.</summary>
        PublisherThread,

        /// <summary>The call is posted to the UI thread (the synchronization context of the event aggregator).</summary>
        UIThread
    }
}
