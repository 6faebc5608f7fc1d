/*
 * Keeps a tab's own groups and a stack of pushed group states, and redraws the groups panel after
 * each change to either. With no state pushed the panel holds the tab's RibbonGroup views;
 * otherwise it shows only the top state's groups, rebuilt as plain buttons on each redraw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using RENDALOR.Localization;
using Toolbox.Infrastructure.Ribbon;
using Toolbox.Infrastructure.Services;

namespace Toolbox.App.Shell
{
    /// <summary>
    /// A tab of the ribbon and its groups. A pushed group state shows its groups in place of the tab's own until it is popped.
    /// </summary>
    public class RibbonTab : IRibbonTab
    {
        private readonly Ribbon ribbon;
        private readonly IToolboxCommandInvokeService commandInvokeService;
        private readonly List<RibbonGroup> groups = new List<RibbonGroup>();
        private readonly List<IRibbonGroupState> states = new List<IRibbonGroupState>();
        private readonly StackPanel groupsPanel = new StackPanel { Orientation = Orientation.Horizontal };
        /// <summary>
        /// Kept in a field so that the setter can call Ribbon.Arrange after each change.
        /// </summary>
        private int priority;

        public RibbonTab(Ribbon ribbon, DynamicString caption, RibbonTabType type, int priority, IToolboxCommandInvokeService commandInvokeService)
        {
            this.ribbon = ribbon;
            this.commandInvokeService = commandInvokeService;
            this.priority = priority;
            Type = type;
            // Tag points back to this tab: Ribbon.SelectedTab reads it from the selected TabItem.
            View = new TabItem { Header = caption?.DisplayText, Content = this.groupsPanel, Tag = this };
        }

        internal TabItem View { get; }

        internal RibbonTabType Type { get; }

        public Guid Id { get; } = Guid.NewGuid();

        public int Priority
        {
            get => this.priority;
            set
            {
                this.priority = value;
                this.ribbon.Arrange();
            }
        }

        public IEnumerable<IRibbonGroup> Groups() => this.groups;

        [Obsolete]
        public IRibbonGroup AddGroup(string caption) => AddGroup((DynamicString)caption);

        public IRibbonGroup AddGroup(DynamicString caption)
        {
            var group = new RibbonGroup(this, caption, this.commandInvokeService);
            this.groups.Add(group);
            // While a state is pushed, the redraw still shows that state's groups, so the new
            // group appears only once every state is popped.
            ShowGroups();
            return group;
        }

        public bool IsInStack(IRibbonGroupState state) => this.states.Contains(state);

        /// <summary>
        /// A state already anywhere in the stack is refused with false, so one state never appears
        /// twice.
        /// </summary>
        public bool Push(IRibbonGroupState groupState)
        {
            if (IsInStack(groupState))
            {
                return false;
            }

            this.states.Add(groupState);
            ShowGroups();
            return true;
        }

        public bool TryPop()
        {
            if (this.states.Count == 0)
            {
                return false;
            }

            // Removes the most recent push, so the state below it, or the tab's own groups, is
            // shown next.
            this.states.RemoveAt(this.states.Count - 1);
            ShowGroups();
            return true;
        }

        /// <summary>
        /// Shows the groups of the last pushed state, or the tab's own groups.
        /// </summary>
        private void ShowGroups()
        {
            // Cleared first because a WPF element can have only one parent; the RibbonGroup views
            // are re-added below.
            this.groupsPanel.Children.Clear();
            if (this.states.Count == 0)
            {
                this.groups.ForEach(g => this.groupsPanel.Children.Add(g.View));
                return;
            }

            foreach (var stateGroup in this.states.Last().RibbonGroups)
            {
                var buttons = new StackPanel { Orientation = Orientation.Horizontal };
                foreach (var item in stateGroup.Children)
                {
                    // Bound to each child's Action with no invoke-name or hot-key registration,
                    // unlike RibbonGroup's buttons.
                    buttons.Children.Add(new Button { Content = item.Caption?.DisplayText, Command = item.Action, Margin = RibbonGroup.ItemMargin });
                }

                this.groupsPanel.Children.Add(new GroupBox { Header = stateGroup.Caption?.DisplayText, Content = buttons });
            }
        }
    }
}
