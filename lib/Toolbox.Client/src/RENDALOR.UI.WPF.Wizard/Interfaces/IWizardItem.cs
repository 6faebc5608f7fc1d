namespace RENDALOR.UI.WPF.Wizard.Interfaces
{
    /// <summary>
    /// A step of a wizard.
    /// </summary>
    public interface IWizardItem
    {
        /// <summary>
        /// Gets the name of the group the item is listed under.
        /// </summary>
        string GroupName { get; }

        /// <summary>
        /// Puts what the user set in this item into the wizard's result.
        /// </summary>
        /// <returns>An error message when the item cannot be completed, else null</returns>
        string FillWizardResult(object wizardResult);
    }
}
