/*
 * Displays each bound node as one line of text, taking its nested items from the node's Children
 * collection, so a tree of DesignationTreeNode objects shows without a XAML template.
 */
using System.Windows;
using System.Windows.Controls;

namespace Toolbox.UI.WPF.Controls.DesignationTree
{
    /// <summary>
    /// Shows a designation tree; <see cref="TreeView.SelectedItem"/> is the chosen node.
    /// </summary>
    public class DesignationTreeControl : TreeView
    {
        public DesignationTreeControl()
        {
            var template = new HierarchicalDataTemplate { ItemsSource = new System.Windows.Data.Binding(nameof(DesignationTreeNode.Children)) };
            var text = new FrameworkElementFactory(typeof(TextBlock));
            // The empty binding passes the node itself to the TextBlock, which shows its text
            // form: the caption, or the caption with a count for a statistics node.
            text.SetBinding(TextBlock.TextProperty, new System.Windows.Data.Binding());
            template.VisualTree = text;
            ItemTemplate = template;
        }
    }
}
