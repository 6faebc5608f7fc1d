namespace RENDALOR.UI.WPF.Wizard.Interfaces
{
    /// <summary>
    /// The view of a wizard item, shown by the wizard window.
    /// </summary>
    public interface IWizardItemView
    {
        IWizardItem Item { get; }

        string Name { get; }

        /// <summary>
        /// Gets the short name shown in the list of the wizard's items.
        /// </summary>
        string Abbreviation { get; }

        /// <summary>
        /// Gets or sets the position of the view among the views of the wizard.
        /// </summary>
        int Index { get; set; }

        WizardItemState State { get; set; }

        /// <summary>
        /// Gets the text shown above the view while it is shown.
        /// </summary>
        string HintText { get; }

        /// <summary>
        /// Gets a value indicating whether the item stands out in the list of items.
        /// </summary>
        bool IsHighlighted { get; }
    }
}
