/*
 * Turns a boxed EnGfStateViewTypes value into localized description text for a WPF binding. Each
 * of seven enum members maps to a fixed resource key, which is passed to
 * Lang.ResourceManager.Translate. The conversion runs one way only.
 */
namespace Toolbox.UI.WPF.Controls.GapFilling.Converters
{
    using System;
    using System.Globalization;
    using System.Windows.Data;

    using RENDALOR.Localization;

    using RENDALOR.Toolbox.CS.Declarations.GapFilling.Views;

    using Properties;

    public class StateViewsToStateViewDescriptionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType,
                              object parameter, CultureInfo culture)
        {
            // The cast unboxes directly. A null value throws NullReferenceException, and a boxed
            // value of another type throws InvalidCastException, before any case is tried.
            switch ((EnGfStateViewTypes)value)
            {
                case EnGfStateViewTypes.Parameter:
                    return Lang.ResourceManager.Translate("Endpoint.Parameter.Description");
                case EnGfStateViewTypes.Endpoint:
                    return Lang.ResourceManager.Translate("Endpoint.Endpoint.Description");
                case EnGfStateViewTypes.Parameters:
                    return Lang.ResourceManager.Translate("Parameter.Parameter.Description");
                case EnGfStateViewTypes.Residuals:
                    return Lang.ResourceManager.Translate("Residuals.Parameter.Description");
                case EnGfStateViewTypes.CumulativeFrequency:
                    return Lang.ResourceManager.Translate("CumulativeFrequency.Description");
                case EnGfStateViewTypes.Statistics:
                    return Lang.ResourceManager.Translate("Statistics.Description");
                case EnGfStateViewTypes.Descriptors:
                    return Lang.ResourceManager.Translate("Descriptors.Description");
                // A numeric value outside the seven listed members, such as an undefined value
                // cast to the enum, lands here and throws.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public object ConvertBack(object value, Type targetType,
                                  object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
