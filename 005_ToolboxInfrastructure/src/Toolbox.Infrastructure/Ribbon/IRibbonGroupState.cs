/*
 * Ribbon content described as groups, each with a caption and child items pairing a caption with a
 * command; IRibbonTab pushes and pops such states.
 */
using System.Collections.Generic;
using System.Windows.Input;
using RENDALOR.Localization;

namespace Toolbox.Infrastructure.Ribbon
{
    public interface IRibbonGroupState
    {
        IEnumerable<IRibbonStateGroup> RibbonGroups { get; set; }
    }

    public interface IRibbonStateGroup
    {
        DynamicString Caption { get; set; }

        IList<IRibbonStateGroupItem> Children { get; set; }
    }

    public interface IRibbonStateGroupItem
    {
        DynamicString Caption { get; set; }

        ICommand Action { get; set; }
    }
}
