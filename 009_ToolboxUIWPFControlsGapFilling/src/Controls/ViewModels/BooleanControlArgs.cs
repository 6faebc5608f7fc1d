using System;

namespace Toolbox.UI.WPF.Controls.GapFilling.ViewModels
{
    /// <summary>
    /// EventArgs to be used for commands only relying on a bool parameter (To make use of the delegate pattern)
    /// </summary>
    public class BooleanControlArgs : EventArgs
    {
        private bool _value = default(bool);

        public bool Value
        {
            get
            {
                return this._value;
            }
            set
            {
                this._value = value;
            }
        }

        public BooleanControlArgs(bool state) : base()
        {
            Value = state;
        }
    }
}
