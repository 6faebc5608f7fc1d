namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.GapFilling
{
    /// <summary>
    /// The outcome of accepting a prediction.
    /// </summary>
    public class SessionAcceptPredictionResult : SessionBasicResult
    {
    }
}
