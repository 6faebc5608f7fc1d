using RENDALOR.UI.WPF.Tools.Controls;
using System;
using System.Globalization;
using System.Windows.Data;
using Toolbox.Modules.Input.Dialogs.SearchDialogs;

namespace Toolbox.Modules.Input.Converters
{
    /// <summary>
    /// This value converter determines the type of input box the
    /// search by dialogs should show. I.e., CAS-number or a general 
    /// free text input box.
    /// </summary>
    public class SearchByDialogInputboxTypeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any value that is not a SearchByDialogBaseViewModel, including null, returns false
            // instead of an input type.
            var dialog = value as SearchByDialogBaseViewModel;
            if (dialog == null)
            {
                return false;
            }

            // Only SearchByCAS gets the CAS input box. Every other dialog type, including name and
            // id searches, gets InputTypes.None.
            return (dialog.DialogType == SearchByDialogType.SearchByCAS)
                        ? InputTypes.CAS
                        : InputTypes.None;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way converter. A two-way binding that writes back through it throws.
            throw new NotSupportedException();
        }
    }
}
