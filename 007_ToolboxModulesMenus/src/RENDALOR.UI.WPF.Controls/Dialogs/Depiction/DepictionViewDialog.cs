/*
 * Opens a window, titled with the caption and sized to its content, that shows the SMILES text in
 * a read-only box above a Close button.
 */
using System.Windows;
using System.Windows.Controls;

namespace RENDALOR.UI.WPF.Controls.Dialogs.Depiction
{
    /// <summary>
    /// Shows a chemical structure; here as its SMILES text (no structure renderer).
    /// </summary>
    public class DepictionViewDialog : Window
    {
        public DepictionViewDialog(string smiles, string caption)
        {
            Title = caption;
            SizeToContent = SizeToContent.WidthAndHeight;
            // Because the button is both cancel and default, Esc or Enter closes the window when
            // it is shown with ShowDialog.
            var close = new Button { Content = "Close", IsCancel = true, IsDefault = true, MinWidth = 75, Margin = new Thickness(4), HorizontalAlignment = HorizontalAlignment.Right };
            Content = new StackPanel
            {
                Children =
                {
                    new TextBox { Text = smiles, IsReadOnly = true, Margin = new Thickness(8), MinWidth = 300 },
                    close
                }
            };
        }
    }
}
