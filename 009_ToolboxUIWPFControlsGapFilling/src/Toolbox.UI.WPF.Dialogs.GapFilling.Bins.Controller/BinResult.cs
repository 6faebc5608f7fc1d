namespace Toolbox.UI.WPF.Dialogs.GapFilling.Bins.Controller
{
    /// <summary>
    /// The bins defined for the descriptor (X) and for the endpoint (Y); null for an axis that is not binned.
    /// </summary>
    public class BinResult
    {
        public BinnedDescriptor XBinnedDescriptor { get; set; }

        public BinnedDescriptor YBinnedDescriptor { get; set; }
    }
}
