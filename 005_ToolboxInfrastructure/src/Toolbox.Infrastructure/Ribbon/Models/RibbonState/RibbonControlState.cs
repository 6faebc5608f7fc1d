/*
 * Holds the ribbon's state groups as one sequence, set by the constructor and replaceable later
 * through the setter.
 */
using System.Collections.Generic;

namespace Toolbox.Infrastructure.Ribbon.Models.RibbonState
{
    public class RibbonControlState : IRibbonGroupState
    {
        public RibbonControlState(IEnumerable<IRibbonStateGroup> groups)
        {
            // Stores the given sequence itself, null included.
            RibbonGroups = groups;
        }

        public IEnumerable<IRibbonStateGroup> RibbonGroups
        {
            get;
            set;
        }
    }
}
