/*
 * Wraps a data-matrix cell as its own context type with no extra members, so an IMenuItemsProvider
 * can target depiction cells alone.
 */
using Toolbox.Infrastructure.Declarations;
using Toolbox.Infrastructure.Services;

namespace Toolbox.Infrastructure.MenuContexts
{
    public class DM_DepictionCellContext : DataMatrixCell
    {
        public DM_DepictionCellContext(DataMatrixCell cell) : base(cell)
        {
        }
    }
}
