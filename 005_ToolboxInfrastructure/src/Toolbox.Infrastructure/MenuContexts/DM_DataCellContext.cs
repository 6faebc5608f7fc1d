/*
 * Wraps a data-matrix cell as its own context type with no extra members, so an IMenuItemsProvider
 * can target data cells alone.
 */
using Toolbox.Infrastructure.Declarations;
using Toolbox.Infrastructure.Services;

namespace Toolbox.Infrastructure.MenuContexts
{
    public class DM_DataCellContext : DataMatrixCell
    {
        public DM_DataCellContext(DataMatrixCell cell) : base(cell)
        {
        }
    }
}
