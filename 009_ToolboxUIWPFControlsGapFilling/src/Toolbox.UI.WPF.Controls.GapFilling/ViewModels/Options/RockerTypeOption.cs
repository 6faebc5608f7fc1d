namespace Toolbox.UI.WPF.Controls.GapFilling.ViewModels.Options
{
    /// <summary>
    /// How the options panel switches between two settings (a rocker switch).
    /// </summary>
    public enum RockerTypeOption
    {
        /// <summary>
        /// Off is the first member, so it is the value of an unset field.
        /// </summary>
        Off,
        On
    }
}
