/*
 * Menu context for a data matrix cell that also carries a data point result.
 */
using RENDALOR.Toolbox.CS.Declarations.Results;
using Toolbox.Infrastructure.Declarations;
using Toolbox.Infrastructure.MenuContexts;

namespace Toolbox.Infrastructure.Extensibility.MenuContexts
{
    public class DatapointResultContext : DM_DataCellContext
    {
        /// <summary>
        /// The constructor takes only the cell, so the caller assigns DataPoint afterwards.
        /// </summary>
        public ToolboxDataPointResult DataPoint { get; set; }
        public DatapointResultContext(DataMatrixCell cell) : base(cell)
        {
        }
    }
}
