/*
 * Holds ribbon state groups in a settable sequence that stays null until assigned.
 */
using System.Collections.Generic;

namespace Toolbox.Infrastructure.Ribbon
{
    public class RibbonState : IRibbonGroupState
    {
        public IEnumerable<IRibbonStateGroup> RibbonGroups
        {
            get;
            set;
        }
    }
}
