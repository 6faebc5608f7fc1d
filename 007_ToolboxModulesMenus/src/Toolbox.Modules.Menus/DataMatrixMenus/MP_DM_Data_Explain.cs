/*
 * Adds an "Explain" entry to the context menu of a data-matrix cell. The entry hands the current
 * `Context` to the imported explainer service. Its enabled state comes from that service's
 * `CanExplain` check on the same context.
 */
using System.ComponentModel.Composition;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using RENDALOR.Localization;
using Prism.Commands;
using Toolbox.Infrastructure;
using Toolbox.Infrastructure.Services;
using Toolbox.Infrastructure.MenuContexts;

namespace Toolbox.Modules.Menus.DataMatrixMenus
{
    [Export(typeof(IMenuItemsProvider<DM_DataCellContext>))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    
    public class MP_DM_Data_Explain : IMenuItemsProvider<DM_DataCellContext>
    {
        public DM_DataCellContext Context { get; set; }

        public int Order
        {
            get
            {
                // Returns 1, while the delete-prediction provider returns 2, which sets the
                // relative placement of the two items.
                return 1;
            }
        }

        [Import] public IToolboxExplainerService ExplainService { get; set; }

        public IEnumerable<object> MenuItems
        {
            get
            {
                var retVal = new List<object>();

                var menuItem = new MenuItem();
                menuItem.Header = Properties.Lang.ResourceManager.Translate("MenuItem.Explain");
                // Both delegates read `Context` at call time, so it must be set before the command
                // is executed or queried.
                menuItem.Command = new DelegateCommand(
                    executeMethod: () => { ExplainService.Explain(Context); },
                    canExecuteMethod: () => { return ExplainService.CanExplain(Context); }
                );
                menuItem.Icon = DataMatrix.MenuItemsIconProvider.GetMenuItemIcon("Explain");

                retVal.Add(menuItem);

                return retVal;
            }
        }
    }
}
