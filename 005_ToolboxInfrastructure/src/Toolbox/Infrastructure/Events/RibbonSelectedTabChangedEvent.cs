/*
 * Prism event whose payload is the ribbon tab that became selected.
 */
using Prism.Events;
using Toolbox.Infrastructure.Ribbon;
namespace Toolbox.Infrastructure.Events
{
    public class RibbonSelectedTabChangedEvent : PubSubEvent<IRibbonTab>
    {
    }
}
