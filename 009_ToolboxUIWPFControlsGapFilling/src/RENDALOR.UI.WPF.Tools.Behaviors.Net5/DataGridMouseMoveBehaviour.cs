using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;

namespace RENDALOR.UI.WPF.Tools.Behaviors.Net5
{
    /// <summary>
    /// Lets the user drag the selected row of a data grid onto a data grid beside it (in the same panel), and back: the
    /// dropped row leaves the items of the grid it was dragged from and joins those of the grid it was dropped on.
    /// </summary>
    public class DataGridMouseMoveBehaviour : Behavior<DataGrid>
    {
        private DataGrid dragSource;

        protected override void OnAttached()
        {
            AssociatedObject.Loaded += OnLoaded;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.Loaded -= OnLoaded;
            foreach (var grid in Grids)
            {
                grid.MouseMove -= OnMouseMove;
                grid.Drop -= OnDrop;
            }
        }

        /// <summary>
        /// Gets the grid and the grids beside it.
        /// </summary>
        private IEnumerable<DataGrid> Grids => (AssociatedObject.Parent as Panel)?.Children.OfType<DataGrid>().ToList() ?? new List<DataGrid> { AssociatedObject };

        /// <summary>
        /// The grids take part once they are all loaded.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            foreach (var grid in Grids)
            {
                grid.AllowDrop = true;
                grid.MouseMove -= OnMouseMove;
                grid.MouseMove += OnMouseMove;
                grid.Drop -= OnDrop;
                grid.Drop += OnDrop;
            }
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            var grid = (DataGrid)sender;
            if (e.LeftButton == MouseButtonState.Pressed && grid.SelectedItem != null)
            {
                dragSource = grid;
                DragDrop.DoDragDrop(grid, grid.SelectedItem, DragDropEffects.Move);
            }
        }

        /// <summary>
        /// Moves the dragged row from the items of the grid it was dragged from to those of the grid it was dropped on.
        /// </summary>
        private void OnDrop(object sender, DragEventArgs e)
        {
            var target = (DataGrid)sender;
            var item = dragSource?.SelectedItem;
            if (item == null || dragSource == target || dragSource.ItemsSource is not IList from || target.ItemsSource is not IList to || !from.Contains(item))
            {
                return;
            }

            from.Remove(item);
            to.Add(item);
            e.Handled = true;
        }
    }
}
