// Stands in for the Prism library (Prism.Events.IEventAggregator), which NuGet does not serve here.
namespace Prism.Events
{
    /// <summary>
    /// Hands out one instance per event type, through which publishers and subscribers meet.
    /// </summary>
    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }
}
