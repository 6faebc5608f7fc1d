namespace RENDALOR.Toolbox.CS.Declarations.GapFilling.Views
{
    /// <summary>
    /// How a data point of a view is selected.
    /// </summary>
    public enum EnGfStateViewSelectionNotation
    {
        None,
        SelectedForGf,
        Excluded,
        Marked
    }
}
