namespace RENDALOR.Toolbox.CS.Declarations.GapFilling.Views
{
    /// <summary>
    /// The views (diagrams, tables) of a gap filling.
    /// </summary>
    public enum EnGfStateViewTypes
    {
    }
}
