using System;

namespace RENDALOR.Toolbox.CS.Declarations.Target
{
    /// <summary>
    /// A chemical of a list of a document of the session (-1 for no document or list).
    /// </summary>
    [Serializable]
    public class ChemicalId : IChemicalId, IListId
    {
        public ChemicalId(int documentId, int listId, Guid chemId)
        {
            DocumentId = documentId;
            ListId = listId;
            ChemId = chemId;
        }

        public int DocumentId { get; }

        public int ListId { get; }

        public Guid ChemId { get; }
    }
}
