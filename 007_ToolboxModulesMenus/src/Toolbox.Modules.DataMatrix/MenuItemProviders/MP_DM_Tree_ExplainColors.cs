/*
 * Adds one "explain colors" entry to the tree-cell context menu for every cell, whatever its
 * result producer. The entry's Prism DelegateCommand asks the imported command-invoke service to
 * run the full color-legend command with no argument. The endpoint provider uses the same service
 * for the simple legend.
 */
using RENDALOR.UI.WPF.Tools.Commands;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Toolbox.Client.Declarations;
using Toolbox.General.EndpointTree;
using Toolbox.General.EndpointTree.Endpoint;
using Toolbox.General.Helper;
using Toolbox.Infrastructure;
using Toolbox.Infrastructure.MenuContexts;
using Toolbox.Infrastructure.Services;
using Lamar;
using RENDALOR.StructureMap2;
using Prism.Commands;
using RENDALOR.Localization;
using Toolbox.Modules.Menus.Properties;

namespace Toolbox.Modules.DataMatrix.MenuItemProviders
{
    /// <summary>
    /// NonShared creation gives each import its own provider instance, each with its own Context
    /// and service reference.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IMenuItemsProvider<DM_TreeCellContext>))]
    public class MP_DM_Tree_ExplainColors : IMenuItemsProvider<DM_TreeCellContext>
    {
        private IToolboxCommandInvokeService _commandInvokeService;

        [Import]
        public IToolboxCommandInvokeService CommandInvokeService
        {
            get
            {
                return _commandInvokeService;
            }
            set
            {
                _commandInvokeService = value;
            }
        }

        private void ShowColorLegend()
        {
            // CommandInvokeService must already be set by the MEF import before the command runs,
            // because it is not resolved anywhere else.
            CommandInvokeService.Invoke(ToolboxConstants.IC_ShowFullColorLegend, null);
        }

        private DM_TreeCellContext _context;
        public DM_TreeCellContext Context
        {
            get { return _context; }
            set { _context = value; }
        }

        public int Order => 30;

        public IEnumerable<object> MenuItems
        {
            get
            {
                // The list is built eagerly on every read, so each access creates a new MenuItem
                // and a new command.
                List<object> res = new List<object>();
                res.Add(new MenuItem
                {
                    Header = Lang.ResourceManager.Translate("MenuItem.ExplainColors"),
                    Command = new DelegateCommand(ShowColorLegend),
                    Icon = MenuItemsIconProvider.GetMenuItemIcon("Explain colors")
                });

                return res;
            }
        }
    }
}
