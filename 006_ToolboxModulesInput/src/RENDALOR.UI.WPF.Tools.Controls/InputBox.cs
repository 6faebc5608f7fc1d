using System.Linq;
using System.Windows.Controls;

namespace RENDALOR.UI.WPF.Tools.Controls
{
    /// <summary>
    /// The kind of value an input box takes.
    /// </summary>
    public enum InputTypes
    {
        None,
        CAS
    }

    /// <summary>
    /// A text box whose text may be a number (a CAS number written with or without dashes).
    /// </summary>
    public class InputBox : TextBox
    {
        public InputTypes InputType { get; set; }

        /// <summary>
        /// Gets the digits of the text as a number, 0 when it has none.
        /// </summary>
        public long IntegerValue => long.TryParse(new string((Text ?? "").Where(char.IsDigit).ToArray()), out var value) ? value : 0;
    }
}
