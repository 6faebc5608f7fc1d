using System.Windows;
using System.Windows.Controls;
using Toolbox.Infrastructure.Generic;

namespace Toolbox.App.Services
{
    /// <summary>
    /// A plain modal window of the shell's dialogs: a content above a row of buttons, each giving an answer.
    /// </summary>
    internal class DialogWindow : Window
    {
        private readonly StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };

        public DialogWindow(string title, UIElement content, DialogOptions options = null)
        {
            Title = title + options?.TitleSuffix;
            SizeToContent = SizeToContent.WidthAndHeight;
            MinWidth = 300;
            ShowInTaskbar = false;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            if (options != null)
            {
                ResizeMode = options.CanResize ? ResizeMode.CanResize : ResizeMode.NoResize;
                if (options.Width.HasValue || options.Height.HasValue)
                {
                    SizeToContent = SizeToContent.Manual;
                }

                Width = options.Width ?? Width;
                Height = options.Height ?? Height;
            }

            var layout = new DockPanel { Margin = new Thickness(10), LastChildFill = true };
            DockPanel.SetDock(this.buttons, Dock.Bottom);
            layout.Children.Add(this.buttons);
            AddCaption(layout, options?.UpperCaption, Dock.Top);
            AddCaption(layout, options?.LowerCaption, Dock.Bottom);
            layout.Children.Add(content);
            Content = layout;
        }

        /// <summary>
        /// Gets the answer of the button clicked; null when the window was closed otherwise.
        /// </summary>
        public bool? Answer { get; private set; }

        /// <summary>
        /// Adds a button; the first is the default one, the one answering null closes on Escape.
        /// </summary>
        public DialogWindow WithButton(string text, bool? answer)
        {
            var button = new Button
            {
                Content = text,
                MinWidth = 75,
                Margin = new Thickness(6, 10, 0, 0),
                IsDefault = this.buttons.Children.Count == 0,
                IsCancel = answer == null
            };
            button.Click += (sender, e) =>
            {
                Answer = answer;
                Close();
            };
            this.buttons.Children.Add(button);
            return this;
        }

        /// <summary>
        /// Shows the window modally over the main window.
        /// </summary>
        public bool? Ask()
        {
            SetOwner(this);
            ShowDialog();
            return Answer;
        }

        /// <summary>
        /// Makes the program's main window the owner of <paramref name="dialog"/>, when it is shown.
        /// </summary>
        public static void SetOwner(Window dialog)
        {
            var main = Application.Current?.MainWindow;
            if (main != null && main != dialog && main.IsVisible && dialog.Owner == null)
            {
                dialog.Owner = main;
            }
        }

        private static void AddCaption(DockPanel layout, string caption, Dock dock)
        {
            if (string.IsNullOrEmpty(caption))
            {
                return;
            }

            var text = new TextBlock { Text = caption, TextWrapping = TextWrapping.Wrap, Margin = new Thickness(0, 4, 0, 4) };
            DockPanel.SetDock(text, dock);
            layout.Children.Add(text);
        }
    }
}
