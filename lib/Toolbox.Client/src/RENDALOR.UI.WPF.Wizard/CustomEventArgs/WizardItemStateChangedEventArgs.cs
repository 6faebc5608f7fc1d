using System;

namespace RENDALOR.UI.WPF.Wizard.CustomEventArgs
{
    /// <summary>
    /// The state of the wizard item (view) at <see cref="Index"/> changed to <see cref="State"/>.
    /// </summary>
    public class WizardItemStateChangedEventArgs : EventArgs
    {
        public WizardItemStateChangedEventArgs(int index, WizardItemState state)
        {
            Index = index;
            State = state;
        }

        public int Index { get; }

        public WizardItemState State { get; }
    }
}
