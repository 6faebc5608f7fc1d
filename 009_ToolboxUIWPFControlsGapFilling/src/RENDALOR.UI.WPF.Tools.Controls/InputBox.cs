using System.Globalization;
using System.Windows.Controls;
using System.Windows.Input;

namespace RENDALOR.UI.WPF.Tools.Controls
{
    /// <summary>
    /// What an <see cref="InputBox"/> takes.
    /// </summary>
    public enum InputTypes
    {
        Text,
        Numeric
    }

    /// <summary>
    /// A text box that, for <see cref="InputTypes.Numeric"/>, takes only what can make a number.
    /// </summary>
    public class InputBox : TextBox
    {
        public InputTypes InputType { get; set; }

        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            if (InputType == InputTypes.Numeric)
            {
                var text = Text.Remove(SelectionStart, SelectionLength).Insert(SelectionStart, e.Text);
                e.Handled = text != "-" && text != "+" && !double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out _);
            }

            base.OnPreviewTextInput(e);
        }
    }
}
