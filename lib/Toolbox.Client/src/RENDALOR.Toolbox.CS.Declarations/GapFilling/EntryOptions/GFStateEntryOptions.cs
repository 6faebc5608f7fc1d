namespace RENDALOR.Toolbox.CS.Declarations.GapFilling.EntryOptions
{
    /// <summary>
    /// The entry options of a gap filling state, as the session holds them: a state of bins, or of one endpoint against another.
    /// </summary>
    public class GFStateEntryOptions : LoadStateOptions
    {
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
