namespace Toolbox.UI.WPF.Controls.GapFilling.ViewModels.Options
{
    /// <summary>
    /// Which axis the bins of a prediction are made on.
    /// </summary>
    public enum PredictionContextBinningType
    {
        /// <summary>
        /// No axis is binned.
        /// </summary>
        None,
        Descriptor,
        Endpoint
    }
}
