namespace RENDALOR.Toolbox.CS.Declarations.GapFilling
{
    /// <summary>
    /// State of a gap filling (data gap filling list).
    /// </summary>
    public class GapFillingStateInformation
    {
        /// <summary>
        /// Id of the prediction (data point) the gap filling made, if any
        /// </summary>
        public int PredictionId { get; set; }
    }
}
