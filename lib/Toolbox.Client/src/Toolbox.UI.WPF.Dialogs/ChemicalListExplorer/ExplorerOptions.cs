namespace Toolbox.UI.WPF.Dialogs.ChemicalListExplorer
{
    /// <summary>
    /// What the chemical list explorer is opened for.
    /// </summary>
    public enum ExplorerOptions
    {
        /// <summary>
        /// The list starts with a base chemical followed by chemicals made from it (its metabolites);
        /// the user picks the chemical to go on with, this one or the base.
        /// </summary>
        AddThisAddBase,

        /// <summary>
        /// Shows the chemicals; OK closes.
        /// </summary>
        OnlyForDisplay,

        /// <summary>
        /// Shows the chemicals; OK prints them.
        /// </summary>
        Print
    }
}
