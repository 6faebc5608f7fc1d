/*
 * Exports a copy-command provider for data-matrix depiction cells, whose GetMenuItems override
 * returns null rather than a collection of items.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Toolbox.Infrastructure;
using Toolbox.Infrastructure.Extensibility;
using Toolbox.Infrastructure.MenuContexts;

namespace Toolbox.Modules.Menus.DataMatrixMenus.ExplainableResultsContext;

[PartCreationPolicy(CreationPolicy.NonShared)]
[Export(typeof(IMenuItemsProvider<DM_DepictionCellContext>))]
public class MP_DM_Depict_Copy : DM_CopyCommandProvider<DM_DepictionCellContext>
{
    public override IEnumerable<object> GetMenuItems() 
        => null;
}
