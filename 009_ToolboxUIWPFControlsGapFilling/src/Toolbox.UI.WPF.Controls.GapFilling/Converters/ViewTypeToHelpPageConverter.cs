/*
 * Maps a boxed EnGfStateViewTypes value to the file name of an HTML help page, for a one-way WPF
 * binding. Six enum members have a page, and every other value yields an empty string rather than
 * an exception.
 */
namespace Toolbox.UI.WPF.Controls.GapFilling.Converters
{
    using System;
    using System.Globalization;
    using System.Windows.Data;

    using RENDALOR.Toolbox.CS.Declarations.GapFilling.Views;

    public class ViewTypeToHelpPageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType,
                              object parameter, CultureInfo culture)
        {
            // Unboxing makes null or a non-enum value throw here. Parameters has no case of its
            // own, so it falls to the empty-string default.
            switch ((EnGfStateViewTypes)value)
            {
                case EnGfStateViewTypes.Parameter:
                    return "D5412_Prediction_Panel.html";
                case EnGfStateViewTypes.Endpoint:
                    return "D5413_Adequacy_Panel.html";
                case EnGfStateViewTypes.Residuals:
                    return "D5415_Residuals_Panel.html";
                case EnGfStateViewTypes.CumulativeFrequency:
                    return "D5414_Cumulative_Frequency.html";
                case EnGfStateViewTypes.Statistics:
                    return "D5416_Statistics_Panel.html";
                case EnGfStateViewTypes.Descriptors:
                    return "D5411_Descriptors_Panel.html";
                default:
                    return string.Empty;
            }
        }

        public object ConvertBack(object value, Type targetType,
                                  object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
