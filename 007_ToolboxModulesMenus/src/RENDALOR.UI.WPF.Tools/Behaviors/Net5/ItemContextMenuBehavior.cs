using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;

namespace RENDALOR.UI.WPF.Tools.Behaviors.Net5
{
    /// <summary>
    /// The item a context menu is asked for and the menu made for it.
    /// </summary>
    public class ContextMenuCreationArgs : EventArgs
    {
        public ContextMenuCreationArgs(object context)
        {
            Context = context;
        }

        /// <summary>
        /// Gets the data of the item right-clicked, or null.
        /// </summary>
        public object Context { get; }

        /// <summary>
        /// Gets or sets the menu to show; none is shown while it is null.
        /// </summary>
        public ContextMenu ContextMenu { get; set; }
    }

    /// <summary>
    /// On a right click on an item of the control, asks <see cref="CreateContextMenu"/> for a menu for the item's data and shows it.
    /// </summary>
    public class ItemContextMenuBehavior : Behavior<FrameworkElement>
    {
        public event EventHandler<ContextMenuCreationArgs> CreateContextMenu;

        protected override void OnAttached()
        {
            AssociatedObject.PreviewMouseRightButtonUp += OnRightButtonUp;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.PreviewMouseRightButtonUp -= OnRightButtonUp;
        }

        private void OnRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            var element = e.OriginalSource as FrameworkElement;
            var args = new ContextMenuCreationArgs(element?.DataContext);
            CreateContextMenu?.Invoke(AssociatedObject, args);
            if (args.ContextMenu == null)
            {
                return;
            }

            args.ContextMenu.PlacementTarget = element;
            args.ContextMenu.IsOpen = true;
            e.Handled = true;
        }
    }
}
