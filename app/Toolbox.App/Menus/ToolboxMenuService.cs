using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Windows.Controls;
using Prism.Commands;
using Toolbox.Infrastructure;
using Toolbox.Infrastructure.Extensibility;
using Toolbox.Infrastructure.Services;

namespace Toolbox.App.Menus
{
    /// <summary>
    /// The context menus of the program: for a context (a data matrix cell, a list, a document, a toolbox object...) the
    /// items of every <see cref="IMenuItemsProvider{TContext}"/> that the parts export, in the order of the providers.
    /// </summary>
    [Export(typeof(IToolboxMenuService))]
    public class ToolboxMenuService : IToolboxMenuService
    {
        [Import]
        public CompositionContainer Container { get; set; }

        public ContextMenu GetContextMenu<TContext>(TContext context)
        {
            var menu = new ContextMenu();
            foreach (var item in GetContextMenuItems(context))
            {
                menu.Items.Add(item);
            }

            return menu;
        }

        /// <summary>
        /// Gives each provider the context (a new provider each time, unless its part is shared) and joins their items,
        /// the providers ordered by their Order (those of the same order as the catalog gives them).
        /// </summary>
        public IList<object> GetContextMenuItems<TContext>(TContext context)
        {
            var providers = Container.GetExports<IMenuItemsProvider<TContext>>().Select(export => export.Value).ToList();
            foreach (var provider in providers)
            {
                provider.Context = context;
            }

            return providers.OrderBy(provider => provider.Order)
                .SelectMany(provider => provider.MenuItems ?? Enumerable.Empty<object>())
                .ToList();
        }

        /// <summary>
        /// An item that searches the queries with the online search engines that the parts export: those that search
        /// <paramref name="domain"/> and, unless <paramref name="exactDomainOnly"/>, those that search anything.
        /// </summary>
        public MenuItem CreateSearchMenuItem(string caption, SearchEngineCapabilities domain, IList<string> queries, bool exactDomainOnly = false)
        {
            var item = new MenuItem { Header = caption };
            var engines = Container.GetExports<IOnlineSearchEngine, IOnlineSearchEngineMetadata>()
                .Where(e => e.Metadata.Capabilities.Contains(domain) || (!exactDomainOnly && e.Metadata.Capabilities.Contains(SearchEngineCapabilities.Anything)))
                .Select(e => e.Value)
                .OrderBy(e => e.Order);

            foreach (var engine in engines)
            {
                var engineItem = new MenuItem { Header = engine.Name };
                if (queries.Count == 1)
                {
                    engineItem.Command = new DelegateCommand(() => engine.Search(queries[0], domain));
                }
                else
                {
                    foreach (var query in queries)
                    {
                        engineItem.Items.Add(new MenuItem { Header = query, Command = new DelegateCommand(() => engine.Search(query, domain)) });
                    }
                }

                item.Items.Add(engineItem);
            }

            item.IsEnabled = item.Items.Count > 0;
            return item;
        }

        /// <summary>
        /// Runs, if it can run, the command of the context's menu item (or sub-item) whose header is the action's.
        /// </summary>
        public void InvokeMenuAction<TContext>(TContext context, string action)
        {
            var item = Find(GetContextMenuItems(context).OfType<MenuItem>(), MenuActionNames.HeaderOf(action));
            var command = item?.Command;
            if (command != null && command.CanExecute(item.CommandParameter))
            {
                command.Execute(item.CommandParameter);
            }
        }

        private static MenuItem Find(IEnumerable<MenuItem> items, string header)
        {
            foreach (var item in items)
            {
                if (Equals(item.Header, header))
                {
                    return item;
                }

                var found = Find(item.Items.OfType<MenuItem>(), header);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
