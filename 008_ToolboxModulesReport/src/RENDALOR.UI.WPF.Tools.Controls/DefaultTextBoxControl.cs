/*
 * Draws a placeholder by swapping the Background. When the text is empty and DefaultText is set, a
 * VisualBrush of a grey, left-aligned, unstretched TextBlock fills the box; otherwise the
 * background is plain white. The brush is rechecked on every text change and every change of
 * DefaultText.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace RENDALOR.UI.WPF.Tools.Controls
{
    /// <summary>
    /// A text box that shows <see cref="DefaultText"/>, greyed, while it is empty.
    /// </summary>
    public class DefaultTextBoxControl : TextBox
    {
        /// <summary>
        /// The change callback means that setting DefaultText, for example in XAML, shows the
        /// placeholder before any typing.
        /// </summary>
        public static readonly DependencyProperty DefaultTextProperty = DependencyProperty.Register(
            nameof(DefaultText), typeof(string), typeof(DefaultTextBoxControl), new PropertyMetadata(null, (d, e) => ((DefaultTextBoxControl)d).ShowDefaultText()));

        public DefaultTextBoxControl()
        {
            MinWidth = 120;
            TextChanged += (s, e) => ShowDefaultText();
        }

        public string DefaultText
        {
            get => (string)GetValue(DefaultTextProperty);
            set => SetValue(DefaultTextProperty, value);
        }

        private void ShowDefaultText()
        {
            Background = string.IsNullOrEmpty(Text) && !string.IsNullOrEmpty(DefaultText)
                ? new VisualBrush(new TextBlock { Text = DefaultText, Foreground = Brushes.Gray, Margin = new Thickness(2, 0, 0, 0) })
                {
                    Stretch = Stretch.None,
                    AlignmentX = AlignmentX.Left
                }
                : Brushes.White;
        }
    }
}
