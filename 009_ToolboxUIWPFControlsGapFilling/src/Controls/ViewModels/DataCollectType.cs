namespace Toolbox.UI.WPF.Controls.GapFilling.ViewModels
{
    /// <summary>
    /// What is collected for the selected descriptors: their data points, correlation or information.
    /// </summary>
    public enum DataCollectType
    {
        DataPoints,
        Corr,
        Information
    }
}
