/*
 * Adds a single text search entry to the data matrix tree cell menu, seeded with the last caption
 * in the result producer's path. Each read of MenuItems builds a new list from the current Context
 * and the imported menu service.
 */
using Toolbox.Modules.Menus.Properties;
using Toolbox.General.EndpointTree.Endpoint;
using Toolbox.Infrastructure;
using Toolbox.Infrastructure.MenuContexts;
using Toolbox.Client.Declarations;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Toolbox.Infrastructure.Extensibility;
using Toolbox.Infrastructure.Services;
using RENDALOR.Localization;
using Lang = Toolbox.Modules.Menus.Properties.Lang;

namespace Toolbox.Modules.Menus.DataMatrixMenus
{
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(IMenuItemsProvider<DM_TreeCellContext>))]
    public class MP_DM_Tree_OnlineSearch : IMenuItemsProvider<DM_TreeCellContext>
    {

        #region IMenuItemsProvider Members
        private DM_TreeCellContext _context;
        public DM_TreeCellContext Context
        {
            get => _context;
            set => _context = value;
        }

        /// <summary>
        /// Defaults to 0, and unlike the fixed order of 30 in the other providers here, callers can
        /// change it.
        /// </summary>
        private int _order = 0;
        public int Order
        {
            get => _order;
            set => _order = value;
        }

        public IEnumerable<object> MenuItems
        {
            get
            {
                var items = new List<object>();

                // Falls back to an empty search string when ResultProducer or PathCaptions is
                // null, or when the path has no captions.
                string searchText = Context.ResultProducer?.PathCaptions?.LastOrDefault() ?? string.Empty;

                items.Add(MenuService.CreateSearchMenuItem(Lang.ResourceManager.Translate("MenuItem.Search"), SearchEngineCapabilities.Text, new[] { searchText }, false));

                return items;
            }
        }
        #endregion

        [Import()]
        public IToolboxMenuService MenuService { get; set; }

        [Import()]
        public IToolboxClientService ClientService { get; set; }
    }
}
