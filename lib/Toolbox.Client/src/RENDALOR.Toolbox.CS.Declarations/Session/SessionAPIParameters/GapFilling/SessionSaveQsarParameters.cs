namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.GapFilling
{
    /// <summary>
    /// Saves the model of a gap filling state (made from <see cref="State"/>) as a QSAR of the toolbox under a caption.
    /// </summary>
    public class SessionSaveQsarParameters : SessionListParameters
    {
        public SessionSaveQsarParameters(int documentId, int listId, string caption, SessionGapFillingStateParameters state)
            : base(documentId, listId)
        {
            Caption = caption;
            State = state;
        }

        public string Caption { get; }

        public SessionGapFillingStateParameters State { get; }
    }

    /// <summary>
    /// The outcome of saving a QSAR.
    /// </summary>
    public class SessionSaveQsarResult : SessionBasicResult
    {
    }
}
