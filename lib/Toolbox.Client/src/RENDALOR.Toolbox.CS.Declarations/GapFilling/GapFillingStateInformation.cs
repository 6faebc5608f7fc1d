namespace RENDALOR.Toolbox.CS.Declarations.GapFilling
{
    /// <summary>
    /// State of a gap filling (data gap filling list).
    /// </summary>
    public class GapFillingStateInformation
    {
        /// <summary>
        /// The data id of the prediction the gap filling made.
        /// </summary>
        public int PredictionId { get; set; }

        /// <summary>
        /// The user accepted the prediction (it stands as the target's data).
        /// </summary>
        public bool HasAcceptedPrediction { get; set; }
    }
}
