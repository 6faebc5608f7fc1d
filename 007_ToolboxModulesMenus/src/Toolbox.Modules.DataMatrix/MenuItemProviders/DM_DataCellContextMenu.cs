/*
 * Exports, through MEF, a menu-item provider for data-matrix data cells. A new instance is created
 * for each import, and all of its copy behaviour comes from DM_CopyCommandProvider except the
 * GetMenuItems override.
 */
namespace Toolbox.Modules.DataMatrix.MenuItemProviders
{
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using Toolbox.Infrastructure;
    using Toolbox.Infrastructure.Extensibility;
    using Toolbox.Infrastructure.MenuContexts;

    [Export(typeof(IMenuItemsProvider<DM_DataCellContext>))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class DM_DataCellContextMenu : DM_CopyCommandProvider<DM_DataCellContext>
    {
        public override IEnumerable<object> GetMenuItems()
        {
            return null;
        }
    }
}
