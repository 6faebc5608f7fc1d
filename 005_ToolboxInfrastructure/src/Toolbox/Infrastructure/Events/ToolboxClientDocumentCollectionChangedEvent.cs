/*
 * Prism event that forwards the standard collection-change arguments for the client's document
 * collection.
 */
using System.Collections.Specialized;
using Prism.Events;

namespace Toolbox.Infrastructure.Events
{
   public class ToolboxClientDocumentCollectionChangedEvent : PubSubEvent<NotifyCollectionChangedEventArgs>
    {
    }
}
