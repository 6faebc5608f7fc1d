/*
 * Shows an element only while the bound object is a GapFillingView whose StateViews is Parameters,
 * and collapses it otherwise.
 */
namespace Toolbox.UI.WPF.Controls.GapFilling.Converters
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;

    using Toolbox.UI.WPF.Controls.GapFilling.Models.GapFillingModels;

    using RENDALOR.Toolbox.CS.Declarations.GapFilling.Views;

    public class YDescriptorVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType,
                              object parameter, CultureInfo culture)
        {
            // The as cast lets null or any other type fall through to Collapsed instead of
            // throwing. Collapsed also removes the element from layout.
            var gfView = value as GapFillingView;
            return gfView != null && gfView.StateViews == EnGfStateViewTypes.Parameters
                       ? Visibility.Visible
                       : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType,
                                  object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
