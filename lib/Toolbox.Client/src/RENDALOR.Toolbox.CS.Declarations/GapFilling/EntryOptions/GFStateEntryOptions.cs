using RENDALOR.Toolbox.CS.Declarations.DataFilter;
using Toolbox.General.Predictions;

namespace RENDALOR.Toolbox.CS.Declarations.GapFilling.EntryOptions
{
    /// <summary>
    /// The entry options of a gap filling state, as the session holds them: a state of bins, or of one endpoint against another.
    /// </summary>
    public class GFStateEntryOptions : LoadStateOptions
    {
        public GFStateEntryOptions()
        {
        }

        public GFStateEntryOptions(ToolboxPredictionApproach approach, DataFilterOptions dataFilter)
        {
            PredictionOptions.approach = approach;
            DataFilter = dataFilter;
        }

        /// <summary>
        /// The data kept for the gap filling, or null for all
        /// </summary>
        public DataFilterOptions DataFilter { get; }

        /// <summary>
        /// The descriptor values are put into bins
        /// </summary>
        public bool BinState { get; set; }

        /// <summary>
        /// The descriptor is the data of another endpoint
        /// </summary>
        public bool EndpointVsEndpoint { get; set; }

        public bool IsBinState() => BinState;

        public bool IsEndpointVsEndpoint() => EndpointVsEndpoint;
    }
}
