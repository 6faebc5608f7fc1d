using System;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Options;

namespace Toolbox.UI.WPF.Controls.GapFilling.ViewModels.Options
{
    /// <summary>
    /// A descriptor was added to the gap filling, with what it is used as.
    /// </summary>
    public class AfterAddGfDescriptorEventArgs : EventArgs
    {
        /// <summary>
        /// The source is paired with the use it was added for; the tuple is kept as given.
        /// </summary>
        public AfterAddGfDescriptorEventArgs(Tuple<GfDataSourceOptions, DataUseOptions> descriptor)
        {
            Descriptor = descriptor;
        }

        public Tuple<GfDataSourceOptions, DataUseOptions> Descriptor { get; }
    }
}
