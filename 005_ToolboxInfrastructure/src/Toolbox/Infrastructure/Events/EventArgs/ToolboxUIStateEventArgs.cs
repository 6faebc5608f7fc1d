/*
 * Event arguments that report the current toolbox control-flow state.
 */
namespace Toolbox.Infrastructure.Events.EventArgs
{
    public class ToolboxUIStateEventArgs : EventArgsBase
    {
        public ToolboxUIStateEventArgs(ToolboxControlFlow currentState)
        {
            CurrentState = currentState;
        }
        /// <summary>
        /// The setter is public, so any holder of the arguments can replace the state after
        /// construction.
        /// </summary>
        public ToolboxControlFlow CurrentState { get; set; }
    }
}
