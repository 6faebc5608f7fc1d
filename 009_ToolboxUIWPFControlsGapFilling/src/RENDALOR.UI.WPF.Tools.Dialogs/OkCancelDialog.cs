using System.Windows;
using System.Windows.Controls;

namespace RENDALOR.UI.WPF.Tools.Dialogs
{
    /// <summary>
    /// A dialog window showing its content above an OK and a Cancel button. OK accepts the dialog
    /// (<see cref="OnOkButtonClicked"/>); Cancel closes it, asking first when there are unsaved changes.
    /// </summary>
    public class OkCancelDialog : Window
    {
        private readonly ContentPresenter _contentHost = new ContentPresenter();
        private readonly DockPanel _layout;

        public OkCancelDialog()
        {
            var ok = new Button { Content = "OK", IsDefault = true, MinWidth = 75, Margin = new Thickness(5) };
            var cancel = new Button { Content = "Cancel", IsCancel = true, MinWidth = 75, Margin = new Thickness(5) };
            ok.Click += (sender, e) => OnOkButtonClicked(sender, e);
            cancel.Click += (sender, e) => OnCancelButtonClicked(sender, e);

            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Children = { ok, cancel } };
            DockPanel.SetDock(buttons, Dock.Bottom);
            _layout = new DockPanel { Children = { buttons, _contentHost } };
            Content = _layout;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            RequestConfirmOnExit = true;
        }

        /// <summary>
        /// The question asked before closing with unsaved changes
        /// </summary>
        public string ConfirmExitDialogMessage { get; set; }

        /// <summary>
        /// Whether closing with unsaved changes is confirmed first
        /// </summary>
        public bool RequestConfirmOnExit { get; set; }

        /// <summary>
        /// Whether the dialog holds changes that Cancel would lose
        /// </summary>
        public virtual bool HasAnyUnsavedChanges() => false;

        /// <summary>
        /// OK was clicked: the dialog is accepted
        /// </summary>
        protected virtual void OnOkButtonClicked(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        protected virtual void OnCancelButtonClicked(object sender, RoutedEventArgs e)
        {
            if (RequestConfirmOnExit && HasAnyUnsavedChanges() && !string.IsNullOrEmpty(ConfirmExitDialogMessage)
                && MessageBox.Show(this, ConfirmExitDialogMessage, Title, MessageBoxButton.YesNo) != MessageBoxResult.Yes)
                return;
            DialogResult = false;
        }

        /// <summary>
        /// The content set (in code or XAML) goes above the buttons
        /// </summary>
        protected override void OnContentChanged(object oldContent, object newContent)
        {
            if (!ReferenceEquals(newContent, _layout) && _layout != null)
            {
                _contentHost.Content = newContent;
                Content = _layout;
                return;
            }

            base.OnContentChanged(oldContent, newContent);
        }
    }
}
