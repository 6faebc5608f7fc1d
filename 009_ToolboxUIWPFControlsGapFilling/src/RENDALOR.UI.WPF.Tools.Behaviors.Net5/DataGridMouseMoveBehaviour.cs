using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;

namespace RENDALOR.UI.WPF.Tools.Behaviors.Net5
{
    /// <summary>
    /// Lets the user drag the selected row of a data grid (to drop it on another grid).
    /// </summary>
    public class DataGridMouseMoveBehaviour : Behavior<DataGrid>
    {
        protected override void OnAttached()
        {
            AssociatedObject.MouseMove += OnMouseMove;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.MouseMove -= OnMouseMove;
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed && AssociatedObject.SelectedItem != null)
                DragDrop.DoDragDrop(AssociatedObject, AssociatedObject.SelectedItem, DragDropEffects.Move);
        }
    }
}
