/*
 * Payload-free Prism event signalling that the subcategorization dialog has closed.
 */
using Prism.Events;

namespace Toolbox.Infrastructure.Events
{
    public class SubcategorizationDialogClosedEvent : PubSubEvent{}
}
