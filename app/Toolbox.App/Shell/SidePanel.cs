using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using Toolbox.Infrastructure.Ribbon;
using Toolbox.Infrastructure.SidePanel;

namespace Toolbox.App.Shell
{
    /// <summary>
    /// The shell's left panel: the shared items (the document tree, for instance), then the items of the pane shown,
    /// which is the pane of the selected ribbon tab.
    /// </summary>
    public class SidePanel : ISidePanel
    {
        private readonly List<Pane> panes = new List<Pane>();
        private readonly ObservableCollection<IPaneItem> sharedItems = new ObservableCollection<IPaneItem>();
        private IRibbonTab shownTab;
        private Pane shownPane;

        public SidePanel()
        {
            this.sharedItems.CollectionChanged += (sender, e) => Refresh();
        }

        internal StackPanel View { get; } = new StackPanel();

        public IEnumerable<IPane> Panes => this.panes;

        public ICollection<IPaneItem> SharedItems => this.sharedItems;

        public IPane AddPane(IRibbonTab tab = null)
        {
            var pane = new Pane(this, tab);
            this.panes.Add(pane);
            if (tab != null && tab == this.shownTab)
            {
                ShowPane(pane);
            }

            return pane;
        }

        public void ShowPane(IPane pane)
        {
            this.shownPane = (Pane)pane;
            Refresh();
        }

        public void ShowPane(Guid id) => ShowPane(this.panes.First(p => p.Id == id));

        /// <summary>
        /// Shows the pane of the tab (only the shared items when the tab has none).
        /// </summary>
        internal void ShowPaneOf(IRibbonTab tab)
        {
            this.shownTab = tab;
            ShowPane(PaneOf(tab));
        }

        internal Pane PaneOf(IRibbonTab tab) => tab == null ? null : this.panes.FirstOrDefault(p => p.Tab == tab);

        /// <summary>
        /// Lays out the shared items and those of the pane shown (a view has one place at a time, so all are taken out first).
        /// </summary>
        internal void Refresh()
        {
            View.Children.Clear();
            var paneItems = this.shownPane?.Items ?? Enumerable.Empty<PaneItem>();
            foreach (var item in this.sharedItems.Cast<PaneItem>().Concat(paneItems.Except(this.sharedItems.Cast<PaneItem>())))
            {
                View.Children.Add(item.View);
            }
        }

        internal bool IsShown(Pane pane) => pane == this.shownPane;
    }
}
