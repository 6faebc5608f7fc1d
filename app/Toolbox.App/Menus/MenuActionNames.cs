using System.Collections.Generic;
using Toolbox.Modules.Menus.Properties;

namespace Toolbox.App.Menus
{
    /// <summary>
    /// Where the names of the menu actions that other modules invoke meet the headers of the menu items that carry them:
    /// the report module asks for "CAS List export" and "Data Matrix", the Menus module's items read their own texts.
    /// </summary>
    public static class MenuActionNames
    {
        private static readonly Dictionary<string, string> Headers = new Dictionary<string, string>
        {
            ["CAS List export"] = Lang.MenuItem_ExportCASList,
            ["Data Matrix"] = Lang.ExportDataMatrix,
        };

        /// <summary>
        /// The header of the menu item that runs <paramref name="action"/>: the action itself when it names no other item.
        /// </summary>
        public static string HeaderOf(string action)
        {
            return action != null && Headers.TryGetValue(action, out string header) ? header : action;
        }
    }
}
