using System;
using System.Windows.Controls;
using RENDALOR.UI.WPF.Tools.Commands;

namespace RENDALOR.UI.WPF.Tools.Practices
{
    /// <summary>
    /// Makes the items of context menus
    /// </summary>
    public static class MenuFactory
    {
        /// <summary>
        /// A menu item that runs <paramref name="execute"/>, enabled while <paramref name="canExecute"/> (if given) says so
        /// </summary>
        public static MenuItem CreateItem(string header, Action execute, Func<bool> canExecute = null, object icon = null)
        {
            return new MenuItem
            {
                Header = header,
                Command = new ActionCommand(execute, canExecute),
                Icon = icon
            };
        }
    }
}
