/*
 * A ribbon child item that also carries its own child items, a help topic and a tooltip. The
 * constructor stores the given items sequence as is, so a lazy or null sequence is kept unchanged.
 */
using Toolbox.Infrastructure.Ribbon;
using Toolbox.Modules.Ribbon.Controls;
using RENDALOR.Localization;
using System.Collections.Generic;
using System.Windows.Input;

namespace Toolbox.Modules.Ribbon.Models
{
    public class NestedRibbonChildItem : AbstractRibbonChildItem
    {
        public IEnumerable<AbstractRibbonChildItem> ChildItems { get; set; }

        public string HelpTopic { get; set; }

        public RibbonItemTooltip Tooltip { get; set; }

        public NestedRibbonChildItem(ICommand action, DynamicString caption, IEnumerable<AbstractRibbonChildItem> items)
            : base(action, caption)
        {
            ChildItems = items;
        }
    }
}
