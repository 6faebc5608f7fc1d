/*
 * Supplies two context-menu items for a data-matrix data cell, both enabled only while the AOP
 * service reports an active AOP. One sets the cell's chemical as the AOP target; the other fetches
 * the cell's results from its result producer and passes each one to the AOP service. The commands
 * read Context and AopService when run, so both must be set by then. Each read of MenuItems builds
 * new item instances.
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
using RENDALOR.Toolbox.CS.Declarations.Results;

namespace Toolbox.Modules.Menus.DataMatrixMenus.ExplainableResultsContext;

/// <summary>
/// NonShared gives each importer its own instance, so one menu's Context never leaks into another.
/// </summary>
[PartCreationPolicy(CreationPolicy.NonShared)]
[Export(typeof(IMenuItemsProvider<DM_DataCellContext>))]
public class MP_DM_Data_AOP : IMenuItemsProvider<DM_DataCellContext>
{
    [Import]
    public IToolboxAOPService AopService { get; set; }

    public int Order => 200;

    public DM_DataCellContext Context { get; set; }

    public IEnumerable<object> MenuItems => 
    [
        new System.Windows.Controls.MenuItem() 
        { 
            Header = Lang.ResourceManager.Translate("MenuItem.AOPTarget"),
            Command = new ActionCommand(
                () =>
                {
                    AopService.SetTarget(Context.Chemical);
                }, 
                () => AopService.HasActiveAOP),
            Icon = MenuItemsIconProvider.GetMenuItemIcon("Set AOP target")
        },
        new System.Windows.Controls.MenuItem() 
        { 
            Header = Lang.ResourceManager.Translate("MenuItem.UseForAOP"),
            Command = new ActionCommand(
                () => 
                {
                    // Results are requested with aggregatedData set to false and then handed on
                    // one at a time.
                    IEnumerable<ToolboxResult> results = Context.ResultProducer.GetResults(Context.Chemical, aggregatedData: false);

                    // A null result set means nothing to use; an empty set simply loops zero
                    // times.
                    if (results == null) 
                    {
                        return;
                    }

                    foreach (ToolboxResult result in results) 
                    {
                        // Each result travels with the chemical and producer it came from.
                        AopService.UseResult(result, Context.Chemical, Context.ResultProducer);
                    }
                }, 
                () => AopService.HasActiveAOP
            ),
            Icon = MenuItemsIconProvider.GetMenuItemIcon("Use for AOP")
        }
    ];
}
