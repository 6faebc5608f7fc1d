using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace RENDALOR.UI.WPF.Tools.Dialogs
{
    /// <summary>
    /// A dialog window whose content is shown above an OK and a Cancel button; OK closes it accepted, Cancel (or closing it) not.
    /// </summary>
    public class OkCancelDialog : Window
    {
        private readonly Button _okButton = new Button { Content = "OK", IsDefault = true, MinWidth = 75, Margin = new Thickness(4) };
        private readonly Button _cancelButton = new Button { Content = "Cancel", IsCancel = true, MinWidth = 75, Margin = new Thickness(4) };
        private bool _wrapping;

        public OkCancelDialog()
        {
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            ResizeMode = ResizeMode.NoResize;
            _okButton.Click += (s, e) => DialogResult = true;
        }

        /// <summary>
        /// True to ask the user before the dialog is closed without OK
        /// </summary>
        public bool RequestConfirmOnExit { get; set; } = true;

        public bool ShowCancelButton
        {
            get => _cancelButton.Visibility == Visibility.Visible;
            set => _cancelButton.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Puts the buttons below the content the derived dialog sets
        /// </summary>
        protected override void OnContentChanged(object oldContent, object newContent)
        {
            base.OnContentChanged(oldContent, newContent);
            if (_wrapping || newContent is null)
                return;

            _wrapping = true;
            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(_okButton);
            buttons.Children.Add(_cancelButton);
            DockPanel.SetDock(buttons, Dock.Bottom);
            var panel = new DockPanel { Margin = new Thickness(8) };
            panel.Children.Add(buttons);
            panel.Children.Add((UIElement)newContent);
            Content = panel;
            _wrapping = false;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            if (RequestConfirmOnExit && DialogResult != true
                && MessageBox.Show(this, "Close without saving the changes?", Title, MessageBoxButton.YesNo) != MessageBoxResult.Yes)
                e.Cancel = true;
        }
    }
}
