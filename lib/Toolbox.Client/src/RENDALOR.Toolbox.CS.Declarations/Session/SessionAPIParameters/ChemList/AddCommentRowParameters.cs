namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.ChemList
{
    /// <summary>
    /// Adds to the data matrix of a list a row of comments, under the comment row <see cref="ProducerId"/>.
    /// </summary>
    public class AddCommentRowParameters : SessionListParameters
    {
        public AddCommentRowParameters(int documentId, int listId)
            : base(documentId, listId)
        {
        }

        public int ProducerId { get; set; }

        public string RowName { get; set; }
    }

    /// <summary>
    /// Answer to <see cref="AddCommentRowParameters"/>.
    /// </summary>
    public class AddCommentRowResult : SessionBasicResult
    {
    }
}
