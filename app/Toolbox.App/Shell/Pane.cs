/*
 * Holds the views added to one left-panel pane, each wrapped in a PaneItem, and is tied to the
 * SidePanel that lays them out. Adding a view redraws the side panel only while this pane is the
 * one shown; otherwise the new item appears when the pane is next shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using RENDALOR.Localization;
using Toolbox.Infrastructure.Ribbon;
using Toolbox.Infrastructure.SidePanel;

namespace Toolbox.App.Shell
{
    /// <summary>
    /// A pane of the left panel, shown while its ribbon tab is selected.
    /// </summary>
    public class Pane : IPane
    {
        private readonly SidePanel sidePanel;
        private readonly List<PaneItem> items = new List<PaneItem>();

        public Pane(SidePanel sidePanel, IRibbonTab tab)
        {
            this.sidePanel = sidePanel;
            Tab = tab;
        }

        internal IRibbonTab Tab { get; }

        internal IReadOnlyList<PaneItem> Items => this.items;

        /// <summary>
        /// A new Guid per pane, which SidePanel.ShowPane(Guid) matches to find the pane.
        /// </summary>
        public Guid Id { get; } = Guid.NewGuid();

        /// <summary>
        /// Copied to a list, so later AddView calls don't change a sequence already handed out.
        /// </summary>
        public IEnumerable<object> Views => this.items.Select(i => i.Content).ToList();

        [Obsolete("Supports legacy strings in caption. It is adviced to use new function that supports the RENDALOR.Localization")]
        public IPaneItem AddView(string caption, FrameworkElement view, bool isExpanded = true) => AddView((DynamicString)caption, view, isExpanded);

        public IPaneItem AddView(DynamicString caption, FrameworkElement view, bool isExpanded = true)
        {
            var item = new PaneItem(caption, view, isExpanded);
            this.items.Add(item);
            if (this.sidePanel.IsShown(this))
            {
                this.sidePanel.Refresh();
            }

            return item;
        }
    }
}
