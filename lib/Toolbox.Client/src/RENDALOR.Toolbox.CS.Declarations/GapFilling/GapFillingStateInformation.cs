namespace RENDALOR.Toolbox.CS.Declarations.GapFilling
{
    /// <summary>
    /// State of a gap filling (data gap filling list).
    /// </summary>
    public class GapFillingStateInformation
    {
        /// <summary>
        /// True when a prediction of the gap filling was accepted
        /// </summary>
        public bool HasAcceptedPrediction { get; set; }
    }
}
