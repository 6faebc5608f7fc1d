/*
 * Shows each notification as a row appended to a stack panel. Each row has a close button at the
 * far right, the action buttons docked to its left, and the message filling the rest. All changes
 * to the panel go through its dispatcher, so callers on any thread can post. The text overloads
 * take strings from one shared NotificationTexts instance, show them as Info, and return completed
 * tasks.
 */
using System;
using System.ComponentModel.Composition;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using RENDALOR.UI.WPF.Controls;
using Toolbox.Infrastructure.Services;

namespace Toolbox.App.Services
{
    /// <summary>
    /// The notifications shown under the ribbon, each with its actions and a button that closes it.
    /// </summary>
    [Export(typeof(IToolboxNotificationService))]
    public class NotificationService : IToolboxNotificationService
    {
        /// <summary>
        /// A single instance shared by all callers' text selectors.
        /// </summary>
        private static readonly NotificationTexts Texts = new NotificationTexts();

        internal StackPanel View { get; } = new StackPanel();

        public void Notify(Notification notification)
        {
            // Invoke runs synchronously on the UI thread, so the row exists when Notify returns.
            View.Dispatcher.Invoke(() =>
            {
                var row = new DockPanel { Margin = new Thickness(4, 2, 4, 2) };
                var close = new Button { Content = "\u00D7", Margin = new Thickness(4, 0, 0, 0) };
                // The closure captures this row, so clicking close removes only this notification.
                close.Click += (sender, e) => View.Children.Remove(row);
                // Right-docked children line up from the right in the order they are added, so
                // close is rightmost, the first action sits next to it, and the last action is
                // leftmost.
                DockPanel.SetDock(close, Dock.Right);
                row.Children.Add(close);
                foreach (var action in notification.Actions)
                {
                    var button = new Button { Content = action.Caption, Margin = new Thickness(4, 0, 0, 0) };
                    button.Click += (sender, e) => action.Action();
                    DockPanel.SetDock(button, Dock.Right);
                    row.Children.Add(button);
                }
                // Added last so that, as the undocked last child, it fills the space the buttons
                // leave.
                row.Children.Add(new TextBlock { Text = notification.Message, TextWrapping = TextWrapping.Wrap, VerticalAlignment = VerticalAlignment.Center });
                View.Children.Add(row);
            });
        }

        /// <summary>
        /// Shows the text that <paramref name="text"/> picks of the notification texts.
        /// </summary>
        public Task Notification(Func<NotificationTexts, string> text)
        {
            Notify(new Notification(text(Texts), NotificationType.Info));
            return Task.CompletedTask;
        }

        public Task Notification(Func<NotificationTexts, string> caption, Func<NotificationTexts, string> text)
        {
            // Caption and text are joined as "caption: text".
            Notify(new Notification($"{caption(Texts)}: {text(Texts)}", NotificationType.Info));
            return Task.CompletedTask;
        }

        /// <summary>
        /// Shows the notifications, or hides them.
        /// </summary>
        public void ChangeVisibility()
        {
            // A toggle: the rows are kept while the panel is collapsed and reappear when it is
            // shown again.
            View.Dispatcher.Invoke(() => View.Visibility = View.Visibility == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible);
        }

        public void ClearAll()
        {
            View.Dispatcher.Invoke(() => View.Children.Clear());
        }
    }
}
