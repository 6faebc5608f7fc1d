/*
 * Event arguments that identify the toolbox object whose options changed.
 */
using Toolbox.General.Objects;

namespace Toolbox.Infrastructure.Events.EventArgs
{
    public class TbObjectOptionsChangedArgs : EventArgsBase
    {
        /// <summary>
        /// The object is fixed here; only Sender stays settable afterwards.
        /// </summary>
        public TbObjectOptionsChangedArgs(IToolboxObjectId obj)
        {
            this.TbObject = obj;
        }

        public IToolboxObjectId TbObject { get; private set; }
    }
}
