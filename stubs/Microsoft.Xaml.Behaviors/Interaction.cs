// Stands in for Microsoft.Xaml.Behaviors (XAML Behaviors for WPF): the attached collection of behaviors of an element.
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;

namespace Microsoft.Xaml.Behaviors
{
    /// <summary>
    /// The behaviors of an element: each one is attached to it when added and detached when removed.
    /// </summary>
    public class BehaviorCollection : ObservableCollection<Behavior>
    {
        private readonly DependencyObject _owner;

        public BehaviorCollection(DependencyObject owner)
        {
            _owner = owner;
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            foreach (Behavior behavior in e.OldItems ?? new Behavior[0])
            {
                behavior.Detach();
            }

            foreach (Behavior behavior in e.NewItems ?? new Behavior[0])
            {
                behavior.Attach(_owner);
            }

            base.OnCollectionChanged(e);
        }
    }

    /// <summary>
    /// The attached property <c>Interaction.Behaviors</c>.
    /// </summary>
    public static class Interaction
    {
        public static readonly DependencyProperty BehaviorsProperty = DependencyProperty.RegisterAttached(
            "ShadowBehaviors", typeof(BehaviorCollection), typeof(Interaction));

        public static BehaviorCollection GetBehaviors(DependencyObject obj)
        {
            var behaviors = (BehaviorCollection)obj.GetValue(BehaviorsProperty);
            if (behaviors == null)
            {
                behaviors = new BehaviorCollection(obj);
                obj.SetValue(BehaviorsProperty, behaviors);
            }
            return behaviors;
        }
    }
}
