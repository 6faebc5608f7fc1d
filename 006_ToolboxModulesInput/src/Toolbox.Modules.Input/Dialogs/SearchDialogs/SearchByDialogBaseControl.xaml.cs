/*
 * Code-behind for the search dialog control, which forwards user input to the view model taken
 * from its DataContext. Text edits re-check whether searching is allowed, and Enter runs the
 * search when it is. The copy button copies the view model's chemicals to the clipboard while
 * showing progress on the button itself.
 */
using System;
using System.Collections.Generic;
using RENDALOR.Localization;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.InputSearch;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.Services;
using Toolbox.Modules.Input.Helpers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Toolbox.Infrastructure;
using Toolbox.Modules.Input.Properties;

namespace Toolbox.Modules.Input.Dialogs.SearchDialogs
{
    /// <summary>
    /// Interaction logic for SearchByDialogBaseControl.xaml
    /// </summary>
    public partial class SearchByDialogBaseControl
    {
        public SearchByDialogBaseControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets the view model.
        /// </summary>
        /// <value>
        /// The view model.
        /// </value>
        private SearchByDialogBaseViewModel _viewModel => DataContext as SearchByDialogBaseViewModel;

        /// <summary>
        /// Re-evaluating CanExecute on each keystroke keeps the search command's enabled state in
        /// step with the filter text.
        /// </summary>
        private void FilterStringTextBox_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            _viewModel.SearchCommand.RaiseCanExecuteChanged();
        }

        public void LoadChemicalList(IChemicalList list, IReadOnlyList<ChemicalStatus> chemStatuses,bool autoSelected, bool discoMode = false)
        {
            _viewModel?.LoadChemicalList(list, chemStatuses, autoSelected, discoMode);
        }

        public void OnCancel(object sender, RoutedEventArgs e)
        {
            _viewModel?.CancelSearching();
        }

        /// <inheritdoc />
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // Enter is a shortcut for the search command and applies the same CanExecute check, so
            // it does nothing while searching is not allowed.
            if (e.Key == Key.Enter)
            {
                if (_viewModel.SearchCommand.CanExecute())
                {
                    _viewModel.SearchCommand.Execute();
                }
            }
        }

        private async void CopyButton_OnClick(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            button.IsEnabled = false;

            try
            {
                // Progress is marshalled to the control's dispatcher before the button is touched;
                // F0 rounds to whole numbers, e.g. 42.7 shows as "43 %".
                var text = await _viewModel.CopyChemicalsAsync(percentDone =>
                {
                    Dispatcher.Invoke(() =>
                    {
                        button.Content = $"{percentDone:F0} %";
                    });
                });

                Clipboard.SetText(text);
                MessageBox.Show(Lang.ResourceManager.Translate("SearchDialog.MsgBox.TextCopied"));
            }
            finally
            {
                // This runs even if copying throws, so the button never stays disabled or left
                // showing a percentage.
                button.IsEnabled = true;
                button.Content = Lang.ResourceManager.Translate("SearchDialog.Button.Copy");
            }
        }
    }
}
