namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters
{
    /// <summary>
    /// Parameters of a session API call that works on a list of a document.
    /// </summary>
    public class SessionListParameters : SessionBasicParameters
    {
        public SessionListParameters(int documentId, int listId)
        {
            DocumentId = documentId;
            ListId = listId;
        }

        /// <summary>
        /// Gets the id of the document.
        /// </summary>
        public int DocumentId { get; }

        /// <summary>
        /// Gets the id of the list in the document (-1: none).
        /// </summary>
        public int ListId { get; }
    }
}
