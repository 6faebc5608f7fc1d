// Stands in for the Microsoft.Xaml.Behaviors.Wpf package (not served here): a behaviour attached to a
// WPF element, and Interaction.Behaviors, the attached collection that attaches behaviours in XAML.
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace Microsoft.Xaml.Behaviors
{
    /// <summary>
    /// A behaviour attached to an element of type <typeparamref name="T"/>
    /// </summary>
    public abstract class Behavior<T> : Behavior where T : DependencyObject
    {
        protected Behavior()
            : base(typeof(T))
        {
        }

        /// <summary>
        /// The element the behaviour is attached to
        /// </summary>
        protected new T AssociatedObject => (T)base.AssociatedObject;
    }

    /// <summary>
    /// A behaviour attached to an element; <see cref="OnAttached"/> and <see cref="OnDetaching"/> hook and unhook it
    /// </summary>
    public abstract class Behavior : Animatable
    {
        private readonly Type _associatedType;

        protected Behavior(Type associatedType)
        {
            _associatedType = associatedType;
        }

        protected DependencyObject AssociatedObject { get; private set; }

        public void Attach(DependencyObject dependencyObject)
        {
            if (dependencyObject != null && !_associatedType.IsInstanceOfType(dependencyObject))
                throw new InvalidOperationException($"{GetType().Name} can be attached to a {_associatedType.Name} only.");

            AssociatedObject = dependencyObject;
            OnAttached();
        }

        public void Detach()
        {
            OnDetaching();
            AssociatedObject = null;
        }

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }

        protected override Freezable CreateInstanceCore() => (Freezable)Activator.CreateInstance(GetType());
    }
}
