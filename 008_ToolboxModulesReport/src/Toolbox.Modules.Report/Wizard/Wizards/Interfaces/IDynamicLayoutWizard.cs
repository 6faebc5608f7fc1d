using System;
using System.Collections.Generic;
using RENDALOR.Toolbox.CS.Declarations.Wizard.Layout;
using RENDALOR.UI.WPF.Wizard.CustomEventArgs;
using RENDALOR.UI.WPF.Wizard.Interfaces;
using Toolbox.General.Objects.Qsars;

namespace Toolbox.Modules.Report.Wizard.Wizards.Interfaces
{
    /// <summary>
    /// Interface which indicates the wizard with changing layout.
    /// </summary>
    public interface IDynamicLayoutWizard : IWizard
    {
        bool CanChangeTheLayout { get; }

        WizardLayout CurrentLayout { get; }

        Dictionary<int, UserData> CurrentUserData { get; }

        /// <summary>
        /// Replaces the wizard's layout together with its user data in one call, so the two are
        /// applied as a pair.
        /// </summary>
        void Reinitialize(WizardLayout reportLayout, UserData userData);

        /// <summary>
        /// Occurs when layout of the report is changed and the items have to be reinitialized.
        /// </summary>
        event EventHandler<ReinitializeWizardEventArgs> Reinitialized;
    }
}
