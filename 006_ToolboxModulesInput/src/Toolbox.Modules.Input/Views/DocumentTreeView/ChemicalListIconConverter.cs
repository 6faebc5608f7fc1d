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
        static IToolboxContentService _cs;
        static IToolboxContentService ContentService 
        {
            get 
            {
                if (_cs == null)
                {
                    _cs = ServiceLocator.Current.GetInstance<IToolboxContentService>();
                }

                return _cs;
            }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            ChemListType type = (ChemListType)value;
            return ContentService.GetListIcon(type);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
