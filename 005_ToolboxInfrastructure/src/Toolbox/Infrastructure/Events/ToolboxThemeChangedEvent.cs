/*
 * Prism event whose string payload identifies the newly applied theme.
 */
using Prism.Events;

namespace Toolbox.Infrastructure.Events
{
    public class ToolboxThemeChangedEvent : PubSubEvent<string>
    {
    }
}
