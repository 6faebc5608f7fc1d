using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Prism.Events;
using RENDALOR.Localization;
using Toolbox.Infrastructure.Events;
using Toolbox.Infrastructure.Ribbon;
using Toolbox.Infrastructure.Services;

namespace Toolbox.App.Shell
{
    /// <summary>
    /// The shell's ribbon: its tabs in priority order (the highest first), and the extra panels at the right of the tab strip.
    /// Publishes <see cref="RibbonSelectedTabChangedEvent"/> when another tab is selected.
    /// </summary>
    public class Ribbon : IRibbon
    {
        private readonly List<RibbonTab> tabs = new List<RibbonTab>();
        private readonly TabControl tabControl = new TabControl();
        private readonly RibbonExtraPanels extraPanels = new RibbonExtraPanels();
        private readonly IToolboxCommandInvokeService commandInvokeService;

        public Ribbon(IEventAggregator eventAggregator, IToolboxCommandInvokeService commandInvokeService)
        {
            this.commandInvokeService = commandInvokeService;
            this.extraPanels.View.HorizontalAlignment = HorizontalAlignment.Right;
            this.extraPanels.View.VerticalAlignment = VerticalAlignment.Top;
            View = new Grid { Children = { this.tabControl, this.extraPanels.View } };

            this.tabControl.SelectionChanged += (sender, e) =>
            {
                if (e.OriginalSource == this.tabControl)
                {
                    eventAggregator.GetEvent<RibbonSelectedTabChangedEvent>().Publish(SelectedTab);
                }
            };
        }

        /// <summary>
        /// Gets the tab strip with the selected tab's groups, and the extra panels over its right end.
        /// </summary>
        internal FrameworkElement View { get; }

        public IRibbonExtraPanels ExtraPanels => this.extraPanels;

        public IRibbonTab SelectedTab => (this.tabControl.SelectedItem as TabItem)?.Tag as IRibbonTab;

        public IEnumerable<IRibbonTab> Tabs() => this.tabs.OrderByDescending(t => t.Priority).ToList();

        [Obsolete]
        public IRibbonTab AddTab(string caption, RibbonTabType type, string artworkKey = "", int priority = int.MaxValue)
        {
            return AddTab((DynamicString)caption, type, artworkKey, priority);
        }

        public IRibbonTab AddTab(DynamicString caption, RibbonTabType type, string artworkKey = "", int priority = int.MaxValue)
        {
            var tab = new RibbonTab(this, caption, type, priority, this.commandInvokeService);
            this.tabs.Add(tab);
            Arrange();
            return tab;
        }

        public void SetTabVisible(IRibbonTab tab, bool isVisible = true)
        {
            ((RibbonTab)tab).View.Visibility = isVisible ? Visibility.Visible : Visibility.Collapsed;
        }

        public IRibbonTab FindTab(RibbonTabType ribbonTabType) => this.tabs.FirstOrDefault(t => t.Type == ribbonTabType);

        public RibbonTabType GetSelectedTabType() => (SelectedTab as RibbonTab)?.Type ?? RibbonTabType.None;

        /// <summary>
        /// Puts the tabs in priority order, keeping the selected one (the first when none is).
        /// </summary>
        internal void Arrange()
        {
            var selected = this.tabControl.SelectedItem;
            var ordered = Tabs().Cast<RibbonTab>().Select(t => t.View).ToList();
            if (this.tabControl.Items.Cast<TabItem>().SequenceEqual(ordered))
            {
                return;
            }

            this.tabControl.Items.Clear();
            ordered.ForEach(item => this.tabControl.Items.Add(item));
            this.tabControl.SelectedItem = selected ?? ordered.FirstOrDefault();
        }
    }
}
