using System;

namespace RENDALOR.Toolbox.CS.Declarations.Target
{
    /// <summary>
    /// A chemical of a list of a document; -1 for the document and list of a chemical that is in none.
    /// </summary>
    [Serializable]
    public class ChemicalId : IChemicalId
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
