using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Toolbox.Infrastructure.TTSC;

namespace Toolbox.UI.WPF.Controls.TwoTierSelection
{
    /// <summary>
    /// Shows the items of a two-tier selection model as a tree: the groups of the model's grouping (by category when it
    /// has none), the items under each with a check box when the model is checkable. Selecting an item selects it in the
    /// model; right-clicking it opens the menu that <see cref="GetContextMenuItemsByItemFunc"/> gives.
    /// </summary>
    public class TwoTierSelectionControl : UserControl
    {
        public static readonly DependencyProperty ModelProperty = DependencyProperty.Register(
            nameof(Model), typeof(ITwoTierSelection), typeof(TwoTierSelectionControl), new PropertyMetadata(null, (d, e) => ((TwoTierSelectionControl)d).Fill()));

        private readonly TreeView _tree = new TreeView { MinHeight = 250, MinWidth = 350 };

        public TwoTierSelectionControl()
        {
            Content = _tree;
            _tree.SelectedItemChanged += (s, e) =>
            {
                if (Model != null)
                {
                    Model.SelectedItem = (e.NewValue as TreeViewItem)?.Tag as TwoTierSelectionExtendedItem;
                }
            };
        }

        public ITwoTierSelection Model
        {
            get => (ITwoTierSelection)GetValue(ModelProperty);
            set => SetValue(ModelProperty, value);
        }

        /// <summary>
        /// Gets or sets the function that gives the context menu items of an item..
        /// </summary>
        public Func<TwoTierSelectionExtendedItem, IList<MenuItem>> GetContextMenuItemsByItemFunc { get; set; }

        private void Fill()
        {
            _tree.Items.Clear();
            if (Model == null)
            {
                return;
            }

            var grouping = Model.MasterViewState?.CurrentGroupingOption;
            var groups = Model.GetItems()
                .SelectMany(i => (grouping?.GetGroupsForItem(i) ?? new[] { i.Category }).Select(g => (group: g, item: i)))
                .GroupBy(p => p.group, p => p.item);

            foreach (var group in groups)
            {
                var node = new TreeViewItem { Header = group.Key, IsExpanded = true };
                foreach (var item in group)
                {
                    node.Items.Add(ItemNode(item));
                }

                _tree.Items.Add(node);
            }
        }

        private TreeViewItem ItemNode(TwoTierSelectionExtendedItem item)
        {
            object header = new TextBlock { Text = item.Name };
            if (Model.IsCheckable)
            {
                var check = new CheckBox { Content = item.Name, DataContext = item };
                check.SetBinding(ToggleButtonIsChecked, new Binding(nameof(TwoTierSelectionExtendedItem.IsSelected)) { Mode = BindingMode.TwoWay });
                header = check;
            }

            var node = new TreeViewItem { Header = header, Tag = item, ContextMenu = new ContextMenu() };
            node.ContextMenuOpening += (s, e) =>
            {
                var menuItems = GetContextMenuItemsByItemFunc?.Invoke(item);
                node.ContextMenu.Items.Clear();
                foreach (var menuItem in menuItems ?? new List<MenuItem>())
                {
                    node.ContextMenu.Items.Add(menuItem);
                }

                e.Handled = node.ContextMenu.Items.Count == 0;
            };
            return node;
        }

        private static readonly DependencyProperty ToggleButtonIsChecked = System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty;
    }
}
