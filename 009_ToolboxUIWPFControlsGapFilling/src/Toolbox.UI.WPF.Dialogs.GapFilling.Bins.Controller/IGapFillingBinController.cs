namespace Toolbox.UI.WPF.Dialogs.GapFilling.Bins.Controller
{
    /// <summary>
    /// Defines the bins of the descriptor (X) and of the endpoint (Y) of a gap filling from their ranges.
    /// </summary>
    public interface IGapFillingBinController
    {
        /// <summary>
        /// The bins of each range given (null: that axis is not binned); null when no bins were defined.
        /// </summary>
        BinResult DefineBins(DescriptorRange xRange, DescriptorRange yRange);
    }
}
