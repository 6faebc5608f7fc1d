using System.Windows;

namespace Toolbox.Modules.Report.Files
{
    public partial class ReportFilesWindow
    {
        /// <summary>
        /// The tree's selection is the tree view model's selected item (a tree view's selection cannot be bound).
        /// </summary>
        private void OnFilesTreeSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Only the tree view model tracks a tree selection. Selecting an item that is not a
            // TreeReportFileWrapper sets it to null.
            if (_viewModel is ReportFilesTreeViewModel treeViewModel)
            {
                treeViewModel.SelectedTreeItem = e.NewValue as TreeReportFileWrapper;
            }
        }
    }
}
