/*
 * Event arguments that carry the data matrix cell that became selected.
 */
using Toolbox.Infrastructure.Declarations;

namespace Toolbox.Infrastructure.Events.EventArgs
{
    public class DataMatrixSelectedCellChangedArgs : EventArgsBase
    {
        public DataMatrixCell Cell { get; private set; }

        /// <summary>
        /// Cell can only be set here; Sender is inherited and set separately.
        /// </summary>
        public DataMatrixSelectedCellChangedArgs(DataMatrixCell cell)
        {
            this.Cell = cell;
        }
    }
}
