/*
 * Prism event whose payload is the document newly selected in the document tree.
 */
using Prism.Events;
using Toolbox.Client.Declarations;

namespace Toolbox.Infrastructure.Events
{
   public class DocumentTreeSelectedDocumentChangedEvent : PubSubEvent<IDocument>
    {
    }
}
