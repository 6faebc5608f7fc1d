/*
 * Builds WPF context menus, or just their items, for any context type. It also creates a search
 * MenuItem over query strings and runs a named action for a context.
 */
using System.Collections.Generic;
using System.Windows.Controls;

namespace Toolbox.Infrastructure.Services
{
    
    public interface IToolboxMenuService
    {
        ContextMenu GetContextMenu<TContext>(TContext context);

        IList<object> GetContextMenuItems<TContext>(TContext context);

        MenuItem CreateSearchMenuItem(string caption, Extensibility.SearchEngineCapabilities domain, IList<string> queries, bool exactDomainOnly = false);

        void InvokeMenuAction<TContext>(TContext context, string action);
    }

}
