/*
 * Offers one context-menu item on a data-matrix depiction cell that sets the cell's chemical as
 * the AOP service's target. The item is enabled only while that service reports an active AOP,
 * matching the target item on data cells, with the same order value. Each read of MenuItems builds
 * a fresh item.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Toolbox.Client.Declarations;
using Toolbox.Infrastructure;
using Toolbox.Infrastructure.MenuContexts;
using Toolbox.Infrastructure.Services;
using RENDALOR.Localization;
using RENDALOR.UI.WPF.Tools.Commands;
using Toolbox.Modules.DataMatrix;
using Toolbox.Modules.Menus.Properties;

namespace Toolbox.Modules.Menus.DataMatrixMenus.ExplainableResultsContext;

[PartCreationPolicy(CreationPolicy.NonShared)]
[Export(typeof(IMenuItemsProvider<DM_DepictionCellContext>))]
public class MP_DM_Depict_SetAOPTarget : IMenuItemsProvider<DM_DepictionCellContext>
{
    [Import]
    public IToolboxAOPService AopService { get; set; }

    public int Order => 200;

    public DM_DepictionCellContext Context { get; set; }

    public IEnumerable<object> MenuItems => 
    [
        new System.Windows.Controls.MenuItem() 
        { 
            Header = Lang.ResourceManager.Translate("MenuItem.AOPTarget"),
            Command = new ActionCommand(() =>
            {
                // Context is read when the command runs, not when the item is built, so it uses
                // whatever context is set at click time.
                AopService.SetTarget(Context.Chemical);
            }, 
            () => AopService.HasActiveAOP),
            Icon = MenuItemsIconProvider.GetMenuItemIcon("Set AOP target")
        }                     
    ];
}
