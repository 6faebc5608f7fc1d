/*
 * Wraps a data-matrix cell as its own context type with no extra members, so an IMenuItemsProvider
 * can target tree cells alone.
 */
using Toolbox.Infrastructure.Declarations;
using Toolbox.Infrastructure.Services;

namespace Toolbox.Infrastructure.MenuContexts
{
    public class DM_TreeCellContext : DataMatrixCell
    {
        public DM_TreeCellContext(DataMatrixCell cell) : base(cell)
        {
        }
    }
}
