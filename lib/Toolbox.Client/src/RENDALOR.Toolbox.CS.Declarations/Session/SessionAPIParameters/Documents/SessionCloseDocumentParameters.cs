namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Documents
{
    /// <summary>
    /// Closes a document of the session with all its lists.
    /// </summary>
    public class SessionCloseDocumentParameters : SessionListParameters
    {
        public SessionCloseDocumentParameters(int documentId)
            : base(documentId, -1)
        {
        }
    }

    /// <summary>
    /// Answer to <see cref="SessionCloseDocumentParameters"/>.
    /// </summary>
    public class SessionCloseDocumentResult : SessionBasicResult
    {
    }
}
