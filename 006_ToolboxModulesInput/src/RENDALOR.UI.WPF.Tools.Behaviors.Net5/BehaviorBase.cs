using System.Windows;
using Microsoft.Xaml.Behaviors;

namespace RENDALOR.UI.WPF.Tools.Behaviors.Net5
{
    /// <summary>
    /// A behaviour whose events (hooked when it is attached) are unhooked when its element is unloaded or it is detached,
    /// and hooked again when the element is loaded again.
    /// </summary>
    public abstract class BehaviorBase<T> : Behavior<T> where T : FrameworkElement
    {
        private bool _hooked;

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.Unloaded += OnAssociatedObjectUnloaded;
            _hooked = true;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.Unloaded -= OnAssociatedObjectUnloaded;
            Unhook();
            base.OnDetaching();
        }

        /// <summary>
        /// Hooks the behaviour's events to the element.
        /// </summary>
        protected abstract void OnHookEvents();

        /// <summary>
        /// Unhooks the behaviour's events from the element.
        /// </summary>
        protected abstract void OnUnHookEvents();

        private void OnAssociatedObjectUnloaded(object sender, RoutedEventArgs e)
        {
            Unhook();
            AssociatedObject.Loaded += OnAssociatedObjectReloaded;
        }

        private void OnAssociatedObjectReloaded(object sender, RoutedEventArgs e)
        {
            AssociatedObject.Loaded -= OnAssociatedObjectReloaded;
            Hook();
        }

        private void Hook()
        {
            if (_hooked)
            {
                return;
            }

            _hooked = true;
            OnHookEvents();
        }

        private void Unhook()
        {
            if (!_hooked)
            {
                return;
            }

            _hooked = false;
            OnUnHookEvents();
        }
    }
}
