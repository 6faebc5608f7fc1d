/*
 * Menu context for a data matrix cell that also names a profiling category.
 */
using Toolbox.Infrastructure.Declarations;
using Toolbox.Infrastructure.MenuContexts;

namespace Toolbox.Infrastructure.Extensibility.MenuContexts
{
    public class ProfilingResultContext : DM_DataCellContext
    {
        /// <summary>
        /// Not set by the constructor, so it stays null until the caller assigns it.
        /// </summary>
        public string CategoryName { get; set; }

        public ProfilingResultContext(DataMatrixCell cell) : base(cell)
        {
        }
    }
}
