using System.Windows;

namespace RENDALOR.Toolbox.CS.Wizard
{
    /// <summary>
    /// What the items of a Toolbox wizard get from their wizard.
    /// </summary>
    public interface IWizardServices
    {
        /// <summary>
        /// Gets the window the items' dialogs belong to.
        /// </summary>
        Window OwnerWindow { get; }
    }
}
