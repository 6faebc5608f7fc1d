/*
 * A ribbon child item without children that adds a help topic and a tooltip. Its constructor only
 * forwards the action and caption to the base.
 */
using Toolbox.Infrastructure.Ribbon;
using Toolbox.Modules.Ribbon.Controls;
using RENDALOR.Localization;
using System.Windows.Input;

namespace Toolbox.Modules.Ribbon.Models
{
    public class StandardRibbonChildItem : AbstractRibbonChildItem
    {
        public string HelpTopic { get; set; }

        public RibbonItemTooltip Tooltip { get; set; }

        public StandardRibbonChildItem(ICommand action, DynamicString caption)
            : base(action, caption)
        {
        }
    }
}
