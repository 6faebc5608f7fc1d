/*
 * Builds a modal choice window in code: the message sits above a right-aligned row with one button
 * for each flag set in the buttons argument. A click records that button in Result and sets
 * DialogResult, which closes a window shown with ShowDialog. If the window is closed any other
 * way, Result stays None.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace RENDALOR.UI.WPF.Tools.Dialogs
{
    /// <summary>
    /// The buttons a <see cref="DecisionDialog"/> offers, and the one chosen.
    /// </summary>
    [Flags]
    public enum DialogButtons
    {
        /// <summary>
        /// The values are powers of two, so several buttons can combine in one value; OkCancel is
        /// such a combination and never equals a single chosen button.
        /// </summary>
        None = 0,
        Yes = 1,
        No = 2,
        YesToAll = 4,
        NoToAll = 8,
        OK = 16,
        Cancel = 32,
        OkCancel = OK | Cancel
    }

    /// <summary>
    /// Asks the user to decide with one of the buttons given; <see cref="Result"/> is the button chosen, None when closed.
    /// </summary>
    public class DecisionDialog : Window
    {
        public DecisionDialog(string title, string message, DialogButtons buttons, DialogButtons defaultButton, TextAlignment textAlignment)
        {
            Title = title;
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            ResizeMode = ResizeMode.NoResize;

            var row = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            // Buttons appear in this fixed order whatever order the flags were combined in; a
            // value of None yields no buttons at all.
            foreach (var button in new[] { DialogButtons.Yes, DialogButtons.No, DialogButtons.YesToAll, DialogButtons.NoToAll, DialogButtons.OK, DialogButtons.Cancel })
            {
                if (!buttons.HasFlag(button))
                {
                    continue;
                }

                var chosen = button;
                // Only a single flag equal to defaultButton becomes the Enter default; passing a
                // combination such as OkCancel marks no button as the default.
                var control = new Button { Content = button.ToString(), MinWidth = 75, Margin = new Thickness(4), IsDefault = button == defaultButton };
                control.Click += (s, e) =>
                {
                    Result = chosen;
                    // Yes, YesToAll and OK give true; No, NoToAll and Cancel give false.
                    DialogResult = chosen != DialogButtons.Cancel && chosen != DialogButtons.No && chosen != DialogButtons.NoToAll;
                };
                row.Children.Add(control);
            }

            var panel = new StackPanel { Margin = new Thickness(8) };
            panel.Children.Add(new TextBlock { Text = message, TextAlignment = textAlignment, TextWrapping = TextWrapping.Wrap, MaxWidth = 480, Margin = new Thickness(0, 0, 0, 8) });
            panel.Children.Add(row);
            Content = panel;
        }

        public DialogButtons Result { get; private set; } = DialogButtons.None;
    }
}
