/*
 * Gives a pane item a settable visibility flag and a localized caption.
 */
using RENDALOR.Localization;

namespace Toolbox.Infrastructure.SidePanel
{
    public interface IPaneItem
    {
        bool Visible { get; set; }

        DynamicString Caption { get; set; }
    }
}
