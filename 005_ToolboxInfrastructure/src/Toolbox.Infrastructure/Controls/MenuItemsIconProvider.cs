using System.Windows;

namespace Toolbox.Infrastructure
{
    /// <summary>
    /// The icons of context menu items, from the program's artwork resources
    /// </summary>
    public static class MenuItemsIconProvider
    {
        /// <summary>
        /// The icon whose resource key is <paramref name="name"/>; null when the program has none
        /// </summary>
        public static object GetMenuItemIcon(string name)
        {
            return Application.Current?.TryFindResource(name);
        }
    }
}
