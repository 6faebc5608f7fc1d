namespace Toolbox.Client.Declarations.GapFilling
{
    /// <summary>
    /// The gap filling session of a gap filling state list
    /// </summary>
    public interface IGapFillingSession
    {
        /// <summary>
        /// The view of the session, or null while none is shown
        /// </summary>
        IGapFillingViewControl ViewControl { get; }
    }

    /// <summary>
    /// The view of a gap filling session
    /// </summary>
    public interface IGapFillingViewControl
    {
        /// <summary>
        /// Updates whether the prediction can be accepted (after the prediction was accepted or deleted elsewhere)
        /// </summary>
        void UpdateCanAcceptPrediction();
    }
}
