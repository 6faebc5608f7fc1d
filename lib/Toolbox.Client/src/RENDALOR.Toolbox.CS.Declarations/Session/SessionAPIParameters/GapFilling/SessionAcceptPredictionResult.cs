namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.GapFilling
{
    /// <summary>
    /// The outcome of accepting a prediction.
    /// </summary>
    public class SessionAcceptPredictionResult : SessionBasicResult
    {
        /// <summary>
        /// Gets or sets the data id of the accepted prediction.
        /// </summary>
        public int PredictionId { get; set; }
    }
}
