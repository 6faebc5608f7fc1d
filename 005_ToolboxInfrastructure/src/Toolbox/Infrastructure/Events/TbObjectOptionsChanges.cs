/*
 * Prism event carrying the arguments for a toolbox object's changed options.
 */
using Prism.Events;
using Toolbox.Infrastructure.Events.EventArgs;

namespace Toolbox.Infrastructure.Events
{
    public class TbObjectOptionsChanges : PubSubEvent<TbObjectOptionsChangedArgs>
    {
    }
}
