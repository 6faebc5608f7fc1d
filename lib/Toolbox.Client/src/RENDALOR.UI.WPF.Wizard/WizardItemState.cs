namespace RENDALOR.UI.WPF.Wizard
{
    /// <summary>
    /// State of an item of a wizard, as the wizard window shows it.
    /// </summary>
    public enum WizardItemState
    {
        /// <summary>
        /// Not visited yet: the wizard cannot be finished before it is.
        /// </summary>
        Undefined,

        /// <summary>
        /// Done, and shown now.
        /// </summary>
        CompletedAndIsCurrentlyVisited,

        /// <summary>
        /// Done, not shown now.
        /// </summary>
        CompletedButIsCurrentlyNotVisited,

        /// <summary>
        /// Left out: Back and Next pass over it and it does not hold the wizard from finishing.
        /// </summary>
        Ignored
    }
}
