using System;
using System.Globalization;
using System.Windows.Controls;

namespace RENDALOR.UI.WPF.Tools.Controls
{
    /// <summary>
    /// A text box for a number between a lowest and a highest value; a text that is no such number is reported
    /// (<see cref="InputErrorCaught"/>) and <see cref="CurrentValue"/> keeps the last good number.
    /// </summary>
    public class FloatingPointControl : TextBox
    {
        private readonly double _minimum;
        private readonly double _maximum;
        private readonly bool _allowEmpty;

        public FloatingPointControl(double value, double minimum, double maximum, bool allowEmpty)
        {
            _minimum = minimum;
            _maximum = maximum;
            _allowEmpty = allowEmpty;
            CurrentValue = value;
            Text = value.ToString(CultureInfo.CurrentCulture);
            LostFocus += (s, e) => Check();
        }

        public event EventHandler InputErrorCaught = delegate { };

        public double CurrentValue { get; private set; }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            if (double.TryParse(Text, NumberStyles.Float, CultureInfo.CurrentCulture, out var value) && value >= _minimum && value <= _maximum)
            {
                CurrentValue = value;
            }
        }

        private void Check()
        {
            if (_allowEmpty && string.IsNullOrEmpty(Text))
            {
                return;
            }

            if (!double.TryParse(Text, NumberStyles.Float, CultureInfo.CurrentCulture, out var value) || value < _minimum || value > _maximum)
            {
                InputErrorCaught(this, EventArgs.Empty);
            }
        }
    }
}
