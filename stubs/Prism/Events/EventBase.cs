// Stands in for the Prism library (Prism.Events.EventBase), which NuGet does not serve here.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace Prism.Events
{
    /// <summary>
    /// Base of the events handed out by <see cref="IEventAggregator"/>: keeps the subscriptions and calls them on publish.
    /// As in Prism, a subscriber is held by a weak reference, so a collected subscriber is dropped.
    /// </summary>
    public abstract class EventBase
    {
        private readonly List<Subscription> subscriptions = new List<Subscription>();

        /// <summary>
        /// Gets or sets the context used for <see cref="ThreadOption.UIThread"/> subscribers (set by the event aggregator).
        /// </summary>
        public SynchronizationContext SynchronizationContext { get; set; }

        /// <summary>
        /// Adds a subscriber; <paramref name="invoke"/> calls the subscriber's delegate with the published arguments.
        /// </summary>
        protected void InternalSubscribe(Delegate action, ThreadOption threadOption, Action<Delegate, object[]> invoke)
        {
            lock (this.subscriptions)
            {
                this.subscriptions.Add(new Subscription(action, threadOption, invoke));
            }
        }

        /// <summary>
        /// Calls every live subscriber with the given arguments.
        /// </summary>
        protected void InternalPublish(params object[] arguments)
        {
            var targets = new List<(Subscription Subscription, Delegate Action)>();
            lock (this.subscriptions)
            {
                for (int i = this.subscriptions.Count - 1; i >= 0; i--)
                {
                    Delegate action = this.subscriptions[i].GetTarget();
                    if (action == null)
                    {
                        this.subscriptions.RemoveAt(i);
                    }
                    else
                    {
                        targets.Insert(0, (this.subscriptions[i], action));
                    }
                }
            }

            SynchronizationContext context = this.SynchronizationContext;
            foreach (var (subscription, action) in targets)
            {
                if (subscription.ThreadOption == ThreadOption.UIThread && context != null && context != SynchronizationContext.Current)
                {
                    context.Post(_ => subscription.Invoke(action, arguments), null);
                }
                else
                {
                    subscription.Invoke(action, arguments);
                }
            }
        }

        private sealed class Subscription
        {
            private readonly Delegate strongAction;
            private readonly WeakReference weakTarget;
            private readonly MethodInfo method;
            private readonly Type delegateType;

            public Subscription(Delegate action, ThreadOption threadOption, Action<Delegate, object[]> invoke)
            {
                if (action.Target == null)
                {
                    this.strongAction = action;
                }
                else
                {
                    this.weakTarget = new WeakReference(action.Target);
                    this.method = action.Method;
                    this.delegateType = action.GetType();
                }

                ThreadOption = threadOption;
                Invoke = invoke;
            }

            public ThreadOption ThreadOption { get; }

            public Action<Delegate, object[]> Invoke { get; }

            public Delegate GetTarget()
            {
                if (this.strongAction != null)
                {
                    return this.strongAction;
                }

                object target = this.weakTarget.Target;
                return target == null ? null : this.method.CreateDelegate(this.delegateType, target);
            }
        }
    }
}
