using System;
using System.Collections.Generic;
using RENDALOR.UI.WPF.Wizard.CustomEventArgs;

namespace RENDALOR.UI.WPF.Wizard.Interfaces
{
    /// <summary>
    /// A view that includes or leaves out the views that follow it (until the next controller or top-level item):
    /// the window gives it those views and follows the states it sets.
    /// </summary>
    public interface IWizardStateController
    {
        List<IWizardItemView> WizardItemViews { get; set; }

        event EventHandler<WizardItemStateChangedEventArgs> WizardItemStateChanged;
    }
}
