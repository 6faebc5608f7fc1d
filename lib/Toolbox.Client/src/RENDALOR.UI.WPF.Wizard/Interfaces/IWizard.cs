using System.Collections.Generic;
using System.Threading.Tasks;

namespace RENDALOR.UI.WPF.Wizard.Interfaces
{
    /// <summary>
    /// A wizard: its items in order, and the making of its result.
    /// </summary>
    public interface IWizard
    {
        List<IWizardItem> Items { get; }

        /// <summary>
        /// Gets the name under which the wizard's item views are registered (<see cref="Registry.WizardRegistry"/>).
        /// </summary>
        string RegistryName { get; }

        string FinishWizardButtonText { get; }

        /// <summary>
        /// Fills the result from the items.
        /// </summary>
        /// <returns>The item that failed and why, else null</returns>
        SetResultErrorReport SetResult();

        /// <summary>
        /// Fills the result and, when that succeeded, runs the wizard's finish action on it.
        /// </summary>
        Task<SetResultErrorReport> FinishAsync();

        /// <summary>
        /// Runs the wizard's cancel action.
        /// </summary>
        void Cancel();
    }
}
