/*
 * Prism event that pairs a document with the result producer whose pertinence record changed.
 */
using System;
using Prism.Events;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.DataStructures.ResultProducers;

namespace Toolbox.Infrastructure.Events
{
   public class PertinenceRecordChangedEvent : PubSubEvent<Tuple<IDocument,ResultProducer>>
    {
    }
}
