/*
 * Prism event that forwards the client's list state-change arguments.
 */
using Prism.Events;
using Toolbox.Client.Declarations.Events;

namespace Toolbox.Infrastructure.Events
{
    public class ToolboxClientListChangedEvent : PubSubEvent<ListStateChangedEventArgs>
    {}
}
