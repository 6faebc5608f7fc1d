// Stands in for the Prism library (Prism.Events.PubSubEvent), which NuGet does not serve here.
using System;

namespace Prism.Events
{
    /// <summary>
    /// An event without payload.
    /// </summary>
    public class PubSubEvent : EventBase
    {
        public void Subscribe(Action action, ThreadOption threadOption = ThreadOption.PublisherThread)
        {
            InternalSubscribe(action, threadOption, (d, _) => ((Action)d)());
        }

        public void Publish()
        {
            InternalPublish();
        }
    }

    /// <summary>
    /// An event that carries a payload of type <typeparamref name="TPayload"/>.
    /// </summary>
    public class PubSubEvent<TPayload> : EventBase
    {
        public void Subscribe(Action<TPayload> action, ThreadOption threadOption = ThreadOption.PublisherThread)
        {
            InternalSubscribe(action, threadOption, (d, args) => ((Action<TPayload>)d)((TPayload)args[0]));
        }

        public void Publish(TPayload payload)
        {
            InternalPublish(payload);
        }
    }
}
