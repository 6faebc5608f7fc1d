/*
 * A ribbon tab with an id, settable priority and groups; it also pushes, pops and checks group
 * states, with Push and TryPop reporting success as a bool.
 */
using System;
using System.Collections.Generic;
using RENDALOR.Localization;

namespace Toolbox.Infrastructure.Ribbon
{
    public interface IRibbonTab
    {
        Guid Id { get; }

        int Priority { get; set; }

        IEnumerable<IRibbonGroup> Groups();

        [Obsolete]
        IRibbonGroup AddGroup(string caption);

        IRibbonGroup AddGroup(DynamicString caption);

        bool IsInStack(IRibbonGroupState state);

        bool Push(IRibbonGroupState groupState);

        bool TryPop();
    }
}
