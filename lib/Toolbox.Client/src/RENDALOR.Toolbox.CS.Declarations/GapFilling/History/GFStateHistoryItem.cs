namespace RENDALOR.Toolbox.CS.Declarations.GapFilling.History
{
    /// <summary>
    /// A step of the history of a gap filling state: why data were marked or removed.
    /// </summary>
    public abstract class GFStateHistoryItem
    {
        /// <summary>
        /// Gets the text of the step in the history.
        /// </summary>
        public abstract string Reason { get; }

        public override string ToString() => Reason;
    }
}
