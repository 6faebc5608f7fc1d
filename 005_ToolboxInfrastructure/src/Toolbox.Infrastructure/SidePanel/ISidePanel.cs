/*
 * Holds panes and shared items. AddPane optionally takes an IRibbonTab, and ShowPane accepts a
 * pane or a Guid.
 */
using System;
using System.Collections.Generic;
using Toolbox.Infrastructure.Ribbon;

namespace Toolbox.Infrastructure.SidePanel
{
    public interface ISidePanel
    {
        IEnumerable<IPane> Panes { get; }

        IPane AddPane(IRibbonTab tab = null);

        ICollection<IPaneItem> SharedItems { get; }

        void ShowPane(IPane pane);

        void ShowPane(Guid id);
    }

}
