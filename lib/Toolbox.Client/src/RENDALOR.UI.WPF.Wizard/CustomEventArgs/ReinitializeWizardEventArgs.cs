using System;
using RENDALOR.UI.WPF.Wizard.Interfaces;

namespace RENDALOR.UI.WPF.Wizard.CustomEventArgs
{
    /// <summary>
    /// The items of a wizard were made anew; the window shows them, with the given item selected (the first when null).
    /// </summary>
    public class ReinitializeWizardEventArgs : EventArgs
    {
        public ReinitializeWizardEventArgs(IWizardItem wizardItemToBeSelected)
        {
            WizardItemToBeSelected = wizardItemToBeSelected;
        }

        public IWizardItem WizardItemToBeSelected { get; }
    }
}
