/*
 * Hosts a search dialog that finds chemicals by one of several criteria and delegates the search
 * logic to a SearchByDialogBaseViewModel. The constructor sets up the shared search control for
 * the chosen dialog type, then creates the view model and makes it the DataContext. The view model
 * closes the dialog through a callback that sets DialogResult. Closing the window cancels pending
 * searches, and disposing the window disposes the view model. After the dialog closes, callers
 * read SearchResult and SearchCaption.
 */
using System.Windows;
using System.Windows.Controls;
using Toolbox.Client.Declarations.Services;
using Toolbox.General.Server;
using Toolbox.Infrastructure.Services;
using Toolbox.Infrastructure.Views;
using Toolbox.Modules.Input.Properties;
using Toolbox.UI.WPF;
using Toolbox.UI.WPF.Controls;
using RENDALOR.Localization;

namespace Toolbox.Modules.Input.Dialogs.SearchDialogs
{
    /// <summary>
    /// Interaktionslogik für SearchByDialogBaseWindow.xaml
    /// </summary>
    public partial class SearchByDialogBaseWindow : Window, System.IDisposable
    {
        /// <summary>
        /// Created in the constructor and released by Dispose(true).
        /// </summary>
        private SearchByDialogBaseViewModel _searchDialogModel;

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Base closing handlers run first, then the view model is asked to cancel any searches
            // still running.
            base.OnClosing(e);

            //cancel possible running async searchquerys on closing
            (DataContext as SearchByDialogBaseViewModel).CancelSearchQueries();
        }

        /// <summary>
        /// creates a base search window for search by [cas, name, endpoint, tsca inventory, uscg icis number, iucliudocid]
        /// </summary>
        /// <param name="client"></param>
        /// <param name="documentTree"></param>
        /// <param name="settingService"></param>
        /// <param name="dialogType"></param>
        public SearchByDialogBaseWindow(IToolboxClientService client, IDocumentTree documentTree, IToolboxSettingsService settingService, SearchByDialogType dialogType)
        {
            // This must run before SearchDialogControl is used, because the named elements are
            // only assigned here.
            InitializeComponent();
            // Set title of SelectChemicalsDialog
            if (dialogType == SearchByDialogType.SelectChemicals)
            {
                // The select-chemicals variant has no text input, so the input box, search button
                // and separator are hidden.
                SearchDialogControl.InputBox.Visibility = Visibility.Collapsed;
                SearchDialogControl.SearchButton.Visibility = Visibility.Collapsed;
                SearchDialogControl.ListSeparator.Visibility = Visibility.Collapsed;
                // Moves the dialog buttons to row 4 so they fill the space left by the hidden
                // elements.
                SearchDialogControl.DialogButtons.SetValue(Grid.RowProperty, 4);
                Title = Lang.ResourceManager.Translate("SearchDialog.Title.ByChemicals");
            }
            else
            {
                // Only dialogs with a visible input box need their text field focused once it has
                // loaded.
                SearchDialogControl.InputBox.Loaded += OnInputBoxLoaded;
            }

            // The "as" cast passes null if RemoteSelector does not hold a ChemicalListView.
            _searchDialogModel = new SearchByDialogBaseViewModel(client, documentTree, settingService, SearchDialogControl, dialogType, CloseDialogWithResult, (SearchDialogControl.RemoteSelector.Content as UI.WPF.Controls.ChemicalListView.ChemicalListView));

            DataContext = _searchDialogModel;
        }

        private void OnInputBoxLoaded(object sender, RoutedEventArgs e)
        {
            // Finds the editable text box inside the input box's template; the null check skips
            // focusing when the template has no such part.
            var textBox = SearchDialogControl.InputBox.Template.FindName("PART_EditableTextBox", SearchDialogControl.InputBox) as TextBox;
            textBox?.Focus();
        }

        private void CloseDialogWithResult()
        {
            // Setting DialogResult on a window opened with ShowDialog closes it and reports true.
            DialogResult = true;
        }

        protected virtual void Dispose(bool disposing)
        {
            // Managed cleanup runs only on the explicit Dispose path, not from the finalizer.
            if (disposing)
            {
                 if (this._searchDialogModel != null)
                 {
                     _searchDialogModel.Dispose();
                     // Clearing the field turns a second Dispose call into a no-op.
                     _searchDialogModel = null;
                 }
            }
        }
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        ~SearchByDialogBaseWindow() 
        {
            Dispose(false);
        }

        public SearchResult SearchResult
        {
            get { return _searchDialogModel.SearchDialogResult; }
        }

        public string SearchCaption()
        {
            if (_searchDialogModel.DialogType == SearchByDialogType.SearchByCAS)
            {
                // CAS searches are captioned as "CAS: " followed by the entered number, whatever
                // the name option.
                return "CAS: " + _searchDialogModel.EnteredCas.ToString();
            }
            // Name searches join the translated label, the option text, a space and the entered
            // name; an unlisted option gives an empty caption.
            switch (_searchDialogModel.SearchOptions())
            {
                case SearchNameOptions.Contains:
                    return Lang.ResourceManager.Translate("ChemicalName") + Lang.ResourceManager.Translate("SearchDialog.RadioButton.Containing") + " " + _searchDialogModel.EnteredName;
                case SearchNameOptions.StartWith:
                    return Lang.ResourceManager.Translate("ChemicalName") + Lang.ResourceManager.Translate("SearchDialog.RadioButton.StartingWith") + " " + _searchDialogModel.EnteredName;
                case SearchNameOptions.ExactMatch:
                    return Lang.ResourceManager.Translate("ChemicalName") + Lang.ResourceManager.Translate("SearchDialog.RadioButton.ExactMatch") + " " + _searchDialogModel.EnteredName;
                default:
                    return "";
            }
        }
    }
}
