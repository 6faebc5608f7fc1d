/*
 * Keeps a TreeView's selected item in step with a bindable property, in three independent ways.
 * Attached exposes an attached property: setting it selects the matching container, expanding
 * nodes to search nested levels, and the TreeView's own selection is written back into the
 * property. TreeViewBindableSelectedItemBehavior copies the TreeView selection into its
 * SelectedItem, and setting that property selects a matching top-level container.
 * TwoWayBindableSelectedTreeViewItemBehavior2 holds back a value set before the tree is loaded. It
 * then searches the tree by DataContext while recording each container's parent, selects the match
 * and expands its ancestors.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using RENDALOR.Tools;
using RENDALOR.UI.WPF.Tools.Behaviors.Net5;
using Microsoft.Xaml.Behaviors;

namespace Toolbox.Modules.Input
{
    public class Attached
    {
        /// <summary>
        /// The default is a fresh object rather than null, so a first binding to null still differs
        /// from it and raises OnSelectedItemChanged, which is also where the TreeView event handler
        /// gets wired.
        /// </summary>
        public static readonly DependencyProperty TreeViewSelectedItemProperty = DependencyProperty.RegisterAttached("TreeViewSelectedItem",
                                                        typeof(object),
                                                        typeof(Attached),
                                                        new PropertyMetadata(new object(), OnSelectedItemChanged));

        public static object GetTreeViewSelectedItem(DependencyObject obj)
        {
            return obj.GetValue(TreeViewSelectedItemProperty);
        }

        public static void SetTreeViewSelectedItem(DependencyObject obj, object value)
        {
            obj.SetValue(TreeViewSelectedItemProperty, value);
        }


        /// <summary>
        /// Runs on every value change, whether it comes from a binding or from
        /// OnTreeViewSelectedItemChanged writing the user's selection back.
        /// </summary>
        private static void OnSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TreeView treeView = d as TreeView;
            if (treeView == null)
            {
                return;
            }
            // Removing before adding keeps exactly one subscription however many times the value
            // changes, since the same static method is passed each time.
            treeView.SelectedItemChanged -= new RoutedPropertyChangedEventHandler<object>(OnTreeViewSelectedItemChanged);
            treeView.SelectedItemChanged += new RoutedPropertyChangedEventHandler<object>(OnTreeViewSelectedItemChanged);

            // Try to set selected item
            TreeViewItem tvi = treeView.ItemContainerGenerator.ContainerFromItem(e.NewValue) as TreeViewItem;
            // ContainerFromItem on the TreeView only finds top-level containers, so a nested item,
            // or one whose container is not generated, is searched for under each top-level
            // container by expand.
            if (tvi != null)
            {
                tvi.IsSelected = true;
            }
            else
            {
                for (int i = 0; i < treeView.Items.Count; i++)
                {
                    expand(e.NewValue, treeView.ItemContainerGenerator.ContainerFromIndex(i) as TreeViewItem);
                }
            }
        }

        /// <summary>
        /// Writes the user's selection back into the attached property, which re-enters
        /// OnSelectedItemChanged with the same item.
        /// </summary>
        private static void OnTreeViewSelectedItemChanged(Object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            TreeView treeView = sender as TreeView;
            SetTreeViewSelectedItem(treeView, e.NewValue);
        }

        /// <summary>
        /// Recursive search for a selected item
        /// </summary>
        /// <param name="tvi"></param>
        /// <returns></returns>
        private static bool expand(object item, TreeViewItem tvi)
        {
            // Returns true when item was found at or below tvi; a null container, as for an item
            // not yet generated, counts as not found.
            if (tvi == null)
            {
                return false;
            }
            if (!tvi.IsExpanded)
            {
                tvi.IsExpanded = true;
                // UpdateLayout forces the children's containers to be generated now; otherwise
                // ContainerFromItem and ContainerFromIndex below would return null for a node that
                // was just expanded.
                tvi.UpdateLayout();
            }
            var treeViewItem = tvi.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem;
            if (treeViewItem != null)
            {
                treeViewItem.IsSelected = true;
                return true;
            }
            else
            {
                bool expanded = false;
                for (int i = 0; i < tvi.Items.Count; i++)
                {
                    TreeViewItem nextTvi = tvi.ItemContainerGenerator.ContainerFromIndex(i) as TreeViewItem;
                    // Every child is visited even after a match, and any child branch that did not
                    // contain the item is collapsed again, so only the path to the match stays
                    // open below tvi.
                    if (!expand(item, nextTvi))
                    {
                        if (nextTvi != null)
                        {
                            nextTvi.IsExpanded = false;
                        }
                    }
                    else
                    {
                        expanded = true;
                    }
                }
                // For example, with the item under the second of three children, only the second
                // call returns true, the first and third children are collapsed, and true goes up
                // to the caller.
                return expanded;
            }
        }
    }

    /// <summary>
    /// Mirrors the TreeView's SelectedItem into its own SelectedItem dependency property so it can
    /// be bound; setting the property selects the item only when it is a TreeViewItem or has a
    /// top-level container.
    /// </summary>
    public class TreeViewBindableSelectedItemBehavior : Behavior<TreeView>
    {
        // Member attached for binding SelectedItem
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem",
                                                            typeof(object),
                                                            typeof(TreeViewBindableSelectedItemBehavior),
                                                            new UIPropertyMetadata(null, new PropertyChangedCallback(OnSelectedItemChanged)));

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        private static void OnSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // A TreeViewItem placed directly in Items is its own container, so it can be selected
            // without a lookup.
            TreeViewItem item = e.NewValue as TreeViewItem;
            if (item != null)
                item.SetValue(TreeViewItem.IsSelectedProperty, true);

            // The generator lookup only reaches root-level containers, so a nested data item is
            // left unselected here.
            var treeViewItem = (d as TreeViewBindableSelectedItemBehavior).AssociatedObject.ItemContainerGenerator.ContainerFromItem(e.NewValue) as TreeViewItem;
            if (treeViewItem != null)
            {
                treeViewItem.SetValue(TreeViewItem.IsSelectedProperty, true);
            }
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            // Each TreeView selection change overwrites SelectedItem, which runs
            // OnSelectedItemChanged again for the container that is already selected.
            this.AssociatedObject.SelectedItemChanged += OnTreeViewSelectedItemChanged;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            // AssociatedObject is checked before unsubscribing in case it is already null at this
            // point.
            if (this.AssociatedObject != null)
            {
                this.AssociatedObject.SelectedItemChanged -= OnTreeViewSelectedItemChanged;
            }
        }

        void OnTreeViewSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            SelectedItem = e.NewValue;
        }
    }

    public partial class TwoWayBindableSelectedTreeViewItemBehavior2 : BehaviorBase<TreeView>
    {
        // Member attached for binding SelectedItem
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem",
                                                                           typeof(object),
                                                                           typeof(TwoWayBindableSelectedTreeViewItemBehavior2),
                                                                           new PropertyMetadata(null, new PropertyChangedCallback(OnSelectedItemChanged)));

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        /// <summary>
        /// Holds a value set before the TreeView loaded; OnLoaded applies it and clears it.
        /// </summary>
        object selectedItemStored;
        /// <summary>
        /// True while this behavior sets IsSelected itself, so OnSelectedTreeViewItemChanged does
        /// not copy the TreeView's selection back over SelectedItem in the middle of the update.
        /// </summary>
        bool changingTreeViewItemExpandedState;
        /// <summary>
        /// Maps each visited container to its parent container, with null for roots. The search
        /// fills it, and it is cleared after every MarkTreeViewItemAsSelected call so a later
        /// search can Add the same keys without duplicate-key errors.
        /// </summary>
        Dictionary<TreeViewItem, TreeViewItem> treeViewItems = new Dictionary<TreeViewItem,TreeViewItem>();

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (!(selectedItemStored is null))
            {
                MarkTreeViewItemAsSelected(selectedItemStored);
                selectedItemStored = null;
            }
        }

        private static void OnSelectedItemChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            (dependencyObject as TwoWayBindableSelectedTreeViewItemBehavior2).OnSelectedItemChanged();
        }

        private void OnSelectedItemChanged()
        {
            // Containers do not exist until the tree is loaded, so the value is kept for OnLoaded
            // instead of being searched for now.
            if (AssociatedObject.IsLoaded == false)
            {
                selectedItemStored = SelectedItem;
                return;
            }
            MarkTreeViewItemAsSelected(SelectedItem);
        }

        private void MarkTreeViewItemAsSelected(object selectedItem)
        {
            var selectedTreeViewItem = FindSelectedTreeViewItem(selectedItem);

            if (selectedTreeViewItem != null)
            {
                changingTreeViewItemExpandedState = true;

                selectedTreeViewItem.IsSelected = true;
                // Expanding the ancestors makes the selected node visible; the parent map is only
                // valid for the search that just ran.
                SetParentsExpandedState(selectedTreeViewItem);

                changingTreeViewItemExpandedState = false;
            }
            treeViewItems.Clear();
        }

        private void OnSelectedTreeViewItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (!changingTreeViewItemExpandedState)
            {
                this.SelectedItem = AssociatedObject.SelectedItem;
            }
        }

        private void SetParentsExpandedState(TreeViewItem treeViewItem)
        {
            // The selected container is always a key, because each container is added before
            // findTreeViewItem examines it, and the walk stops at the root, whose parent is null.
            // Example: with root A, child B and grandchild C selected, the map holds C→B, B→A and
            // A→null, so B and then A are expanded.
            var parent = treeViewItems[treeViewItem];

            while (parent != null)
            {
                parent.IsExpanded = true;

                parent = treeViewItems[parent];
            }
        }

        private TreeViewItem FindSelectedTreeViewItem(object selectedItem)
        {
            foreach (var item in AssociatedObject.Items)
            {
                var treeViewItem = AssociatedObject.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem;
                // Root containers not yet generated are skipped, so their subtrees are not
                // searched.
                if (treeViewItem == null)
                {
                    continue;
                }
                treeViewItems.Add(treeViewItem, null); // populate parent
                var selectedTreeViewItem = findTreeViewItem(treeViewItem, selectedItem);
                if (selectedTreeViewItem != null)
                {
                    return selectedTreeViewItem;
                }
            }

            return null;
        }

        private TreeViewItem findTreeViewItem(TreeViewItem treeViewItem, object selectedItem)
        {
            // Matching uses reference equality on DataContext, so an equal but distinct object
            // does not match.
            if (treeViewItem.DataContext == selectedItem)
            {
                return treeViewItem;
            }

            // The search is depth-first and returns on the first match, so the map only covers the
            // containers visited up to that point.
            foreach (var viewItem in GetTreeViewItemChildren(treeViewItem))
            {
                treeViewItems.Add(viewItem, treeViewItem); // populate parent
                var resultTreeViewItem = findTreeViewItem(viewItem, selectedItem);
                if (resultTreeViewItem != null)
                {
                    return resultTreeViewItem;
                }
            }

            return null;
        }

        public TwoWayBindableSelectedTreeViewItemBehavior2()
         : base()
        {
        }

        protected override void OnHookEvents()
        {
            this.AssociatedObject.Loaded += OnLoaded;
            this.AssociatedObject.SelectedItemChanged += OnSelectedTreeViewItemChanged;
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            this.AssociatedObject.Loaded += OnLoaded;
            this.AssociatedObject.SelectedItemChanged += OnSelectedTreeViewItemChanged;
        }

        protected override void OnUnHookEvents()
        {
            this.AssociatedObject.Loaded -= OnLoaded;
            this.AssociatedObject.SelectedItemChanged -= OnSelectedTreeViewItemChanged;
        }
    }
}
