namespace Toolbox.UI.WPF.Controls.GapFilling.Custom_EventArgs
{
    /// <summary>
    /// Where the user moves in the gap filling session when its views are kept.
    /// </summary>
    public enum EnGFSessionNavigationType
    {
        Back,
        Forward
    }
}
