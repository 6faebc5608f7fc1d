/*
 * Dialog that asks for a name for a new document and a stereo handling mode, both read back
 * through properties once it closes. The constructor seeds the name and binds the window to
 * itself. On load it selects and focuses the name text, so typing replaces the suggestion.
 */
using System.Windows.Controls;
using Toolbox.General;
using RENDALOR.UI.WPF.Tools.Dialogs;

namespace Toolbox.Modules.Input.Dialogs.Document
{
    /// <summary>
    /// Interaktionslogik für DefineNewDocumentDialog.xaml
    /// </summary>
    public partial class DefineNewDocumentDialog : OkCancelDialog
    {
        private string _DesiredName;
        public string DesiredName
        {
            get { return _DesiredName; }
            set { _DesiredName = value; }
        }

        public bool AccountStereo
        {
            // Reads the nullable IsChecked through Value, which assumes the button is never left
            // in the indeterminate state.
            get { return AccountStereoButton.IsChecked.Value; }
        }

        public StereoMode Mode
        {
            get { return GetStereoMode(); }
        }

        /// <summary>
        /// Account stereo is checked first, then tautomerism; with neither checked, stereo is
        /// ignored. If both were checked, AccountStereo would win.
        /// </summary>
        private StereoMode GetStereoMode()
        {
            if (AccountStereoButton.IsChecked.Value) { return StereoMode.AccountStereo; }
            if (AccountTautomerismButton.IsChecked.Value) { return StereoMode.TautomericSet; }
            return StereoMode.IgnoreStereo;
        }

        public DefineNewDocumentDialog(string suggestedName = "")
        {
            InitializeComponent();

            this.RequestConfirmOnExit = false;
            this.DesiredName = suggestedName;
            // With the window as its own data context, the XAML can bind DesiredName directly.
            this.DataContext = this;

            // Selection and focus wait for Loaded, because the text box cannot take focus while
            // the window is still being built.
            this.Loaded += OnWindowLoaded;
        }

        private void OnWindowLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            DesiredNameTextBox.SelectAll();
            DesiredNameTextBox.Focus();
        }

    }
}
