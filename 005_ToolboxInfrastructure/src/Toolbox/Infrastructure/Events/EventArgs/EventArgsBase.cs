/*
 * Base for event arguments that expose a settable sender object.
 */
namespace Toolbox.Infrastructure.Events.EventArgs
{
    public class EventArgsBase
    {
        /// <summary>
        /// No shown constructor assigns this, so the publisher sets it.
        /// </summary>
        public object Sender { get; set; }
    }
}
