using System.Windows;

namespace Toolbox.Modules.DataMatrix
{
    /// <summary>
    /// Gives the icons of the menu items by the item's name.
    /// </summary>
    public static class MenuItemsIconProvider
    {
        /// <summary>
        /// The icon the program's resources hold under "MenuIcon.<paramref name="name"/>", or null when they have none.
        /// </summary>
        public static object GetMenuItemIcon(string name)
        {
            return Application.Current?.TryFindResource("MenuIcon." + name);
        }
    }
}
