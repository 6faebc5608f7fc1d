/*
 * Turns a justification document type into a one-line hint that describes the read-across
 * approach. The hint text is fixed English and is not looked up in resources. Only the six RAAF
 * members produce a hint; every other value ends with an empty string or null.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using RENDALOR.Toolbox.CS.Declarations.Reporting.RAAF;

namespace Toolbox.Modules.Report.Wizard.Converters
{
    public class JustificationHintConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value gives an empty string. A member with no case below, such as None or
            // Custom, falls out of the switch and returns null instead.
            if (value == null)
                return "";
            // The value must be a boxed JustificationDocumentType; an unrelated boxed type makes
            // this unboxing cast throw.
            switch ((JustificationDocumentType)value)
            {
                case JustificationDocumentType.Raaf2:
                    return "Analogue approach; (Bio)transformation to common compound(s)";
                case JustificationDocumentType.Raaf3:
                    return "Analogue approach; Different compounds have the same type of effect(s)";
                case JustificationDocumentType.Raaf4:
                    return "Category approach; (Bio)transformation to common compound(s); Variations among the category members";
                case JustificationDocumentType.Raaf5:
                    return "Category approach; Different compounds have the same type of effect(s); Variations among the category members";
                case JustificationDocumentType.Raaf6:
                    return "Category approach; (Bio)transformation to common compound(s); No variation among the category members";
                case JustificationDocumentType.Raaf7:
                    return "Category approach; Different compounds have the same type of effect(s); No variation among the category members";

            }

            return null;

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Hints are display-only. Returning UnsetValue tells WPF that the converter produced
            // no value, so a two-way binding leaves its source untouched.
            return DependencyProperty.UnsetValue;
        }

        #endregion
    }
}
