using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace RENDALOR.UI.WPF.Tools.Dialogs
{
    /// <summary>
    /// A dialog window whose content stands above a row of buttons, OK and Cancel at the end;
    /// more buttons may be put in <see cref="Buttons"/>.
    /// </summary>
    public class OkCancelDialog : Window
    {
        private readonly DockPanel _root;
        private readonly ContentControl _body = new ContentControl();
        private readonly Button _cancel;
        private bool _accepted;

        public OkCancelDialog()
        {
            var ok = new Button { Content = "OK", IsDefault = true, MinWidth = 75, Margin = new Thickness(0, 0, 5, 0) };
            ok.Click += (s, e) => OnOkButtonClicked(s, e);
            _cancel = new Button { Content = "Cancel", IsCancel = true, MinWidth = 75 };
            Buttons = new ObservableCollection<Button> { ok, _cancel };

            var row = new FrameworkElementFactory(typeof(StackPanel));
            row.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            var buttonsBar = new ItemsControl
            {
                ItemsSource = Buttons,
                HorizontalAlignment = HorizontalAlignment.Right,
                Margin = new Thickness(8),
                ItemsPanel = new ItemsPanelTemplate(row)
            };
            DockPanel.SetDock(buttonsBar, Dock.Bottom);

            _root = new DockPanel();
            _root.Children.Add(buttonsBar);
            _root.Children.Add(_body);
            Content = _root;

            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            SizeToContent = SizeToContent.WidthAndHeight;
            ShowInTaskbar = false;
        }

        /// <summary>
        /// Gets the buttons of the dialog, from left to right.
        /// </summary>
        public ObservableCollection<Button> Buttons { get; }

        /// <summary>
        /// Gets or sets a value indicating whether closing the dialog without OK asks the user to confirm.
        /// </summary>
        public bool RequestConfirmOnExit { get; set; } = true;

        public bool ShowCancelButton
        {
            get => _cancel.Visibility == Visibility.Visible;
            set => _cancel.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Gets or sets the question asked before the dialog is closed without OK (a default one when null).
        /// </summary>
        public string ConfirmExitDialogMessage { get; set; }

        /// <summary>
        /// Whether the dialog holds changes that closing it without OK would lose.
        /// </summary>
        public virtual bool HasAnyUnsavedChanges() => true;

        /// <summary>
        /// OK was clicked: the dialog is accepted.
        /// </summary>
        protected virtual void OnOkButtonClicked(object sender, RoutedEventArgs e) => Accept();

        /// <summary>
        /// Closes the dialog as accepted.
        /// </summary>
        protected void Accept()
        {
            _accepted = true;
            DialogResult = true;
        }

        protected override void OnContentChanged(object oldContent, object newContent)
        {
            // The content set by a derived dialog goes above the buttons
            if (_root != null && newContent != _root)
            {
                _body.Content = newContent;
                Content = _root;
                return;
            }

            base.OnContentChanged(oldContent, newContent);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            if (!_accepted && RequestConfirmOnExit && HasAnyUnsavedChanges() &&
                MessageBox.Show(this, ConfirmExitDialogMessage ?? "Close without saving the changes?", Title, MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
            {
                e.Cancel = true;
            }

            base.OnClosing(e);
        }
    }
}
