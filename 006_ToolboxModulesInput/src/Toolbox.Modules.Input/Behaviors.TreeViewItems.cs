using System.Collections.Generic;
using System.Windows.Controls;

namespace Toolbox.Modules.Input
{
    public partial class TwoWayBindableSelectedTreeViewItemBehavior2
    {
        /// <summary>
        /// The item containers of the children of <paramref name="treeViewItem"/> that are generated.
        /// </summary>
        private static IEnumerable<TreeViewItem> GetTreeViewItemChildren(TreeViewItem treeViewItem)
        {
            for (int i = 0; i < treeViewItem.Items.Count; i++)
            {
                if (treeViewItem.ItemContainerGenerator.ContainerFromIndex(i) is TreeViewItem child)
                {
                    yield return child;
                }
            }
        }
    }
}
