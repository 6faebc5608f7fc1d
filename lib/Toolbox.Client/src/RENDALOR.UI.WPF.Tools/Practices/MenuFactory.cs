/*
 * Builds WPF context menu items, either from a ready command or by wrapping a plain action and an
 * optional enabled check in an ActionCommand.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;
using RENDALOR.UI.WPF.Tools.Commands;

namespace RENDALOR.UI.WPF.Tools.Practices
{
    /// <summary>
    /// Makes context menu items.
    /// </summary>
    public static class MenuFactory
    {
        public static MenuItem CreateItem(string header, ICommand command)
        {
            return new MenuItem { Header = header, Command = command };
        }

        /// <summary>
        /// The canExecute and icon arguments may be left null; the icon goes to MenuItem.Icon
        /// unchanged.
        /// </summary>
        public static MenuItem CreateItem(string header, Action execute, Func<bool> canExecute = null, object icon = null)
        {
            return new MenuItem { Header = header, Command = new ActionCommand(execute, canExecute), Icon = icon };
        }
    }
}
