/*
 * Converts a ChemListType to its list icon for WPF bindings. The content service is resolved from
 * the service locator on first use, then cached in a static field that all converter instances
 * share.
 */
using Toolbox.General.ChemicalList;
using CommonServiceLocator;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Toolbox.Desktop.Client.Services;

namespace Toolbox.Modules.Input.Views.DocumentTreeView
{
    public class ChemicalListIconConverter : IValueConverter
    {
        static IToolboxContentService _contentService;
        static IToolboxContentService ContentService 
        {
            get 
            {
                if (_contentService == null)
                {
                    _contentService = ServiceLocator.Current.GetInstance<IToolboxContentService>();
                }

                return _contentService;
            }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The unboxing cast throws when value is null or is not a ChemListType.
            ChemListType type = (ChemListType)value;
            return ContentService.GetListIcon(type);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The converter is one-way, so ConvertBack always returns null.
            return null;
        }
    }
}
