namespace RENDALOR.Toolbox.CS.Declarations.Target
{
    /// <summary>
    /// Identifies a list of a document of the session.
    /// </summary>
    public interface IListId
    {
        int DocumentId { get; }

        int ListId { get; }
    }
}
