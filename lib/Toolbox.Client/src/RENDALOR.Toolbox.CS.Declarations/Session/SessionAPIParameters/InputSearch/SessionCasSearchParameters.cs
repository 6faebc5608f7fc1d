namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.InputSearch
{
    /// <summary>
    /// Searches the chemicals of the session's sources by CAS number and puts those found into a list of the document.
    /// </summary>
    public class SessionCasSearchParameters : SessionListParameters
    {
        public SessionCasSearchParameters(int documentId, long cas)
            : base(documentId, -1)
        {
            Cas = cas;
        }

        public long Cas { get; }
    }
}
