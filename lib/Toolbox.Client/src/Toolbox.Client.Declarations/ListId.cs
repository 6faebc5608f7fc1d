namespace Toolbox.Client.Declarations
{
    /// <summary>
    /// Identifies a chemical list by its document and own id.
    /// </summary>
    public class ListId
    {
        public ListId(int docId, int id)
        {
            DocId = docId;
            Id = id;
        }

        public int DocId { get; }

        public int Id { get; }
    }
}
