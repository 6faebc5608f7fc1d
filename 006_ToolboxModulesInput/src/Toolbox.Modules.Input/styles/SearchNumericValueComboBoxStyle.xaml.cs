/*
 * Handles text changes in an InputBox from this style by copying the input into the search
 * dialog's view model. For CAS searches it stores the integer value and colours the text by CAS
 * validity. For other searches it stores the text as the entered name.
 */
using RENDALOR.UI.WPF.Tools.Controls;
using Toolbox.Modules.Input.Dialogs.SearchDialogs;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Toolbox.Modules.Input.Styles
{
    public partial class SearchNumericValueComboBoxStyle : ResourceDictionary
    {
        #region Events

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Ignores other senders and boxes without a DataContext.
            if (sender is not InputBox textBox || textBox.DataContext is null)
                return;

            var dlgVM = textBox.DataContext as SearchByDialogBaseViewModel;

            if (dlgVM.DialogType == SearchByDialogType.SearchByCAS)
            {                
                dlgVM.EnteredCas = textBox.IntegerValue;
                string inputText = textBox.Text;
                // Empty text counts as valid, so a cleared box shows black. Non-empty text failing
                // IsValidCas turns red.
                bool isValid =  (string.IsNullOrEmpty(inputText)) || (RENDALOR.Tools.IDNumbers.CasNumber.IsValidCas(inputText));
                textBox.Foreground = isValid? System.Windows.Media.Brushes.Black : System.Windows.Media.Brushes.Red;
            }
            else
                dlgVM.EnteredName = textBox.Text;

        }
        #endregion
    }
}
