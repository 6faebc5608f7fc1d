using System.Collections.Generic;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using Toolbox.General.EndpointTree;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Documents
{
    /// <summary>
    /// Removes a list, with the lists below it, from the document.
    /// </summary>
    public class SessionDeleteListParameters : SessionListParameters
    {
        public SessionDeleteListParameters(int documentId, int listId)
            : base(documentId, listId)
        {
        }
    }

    public class SessionDeleteListResult : SessionBasicResult
    {
    }

    /// <summary>
    /// Adds chemicals to a list of the document.
    /// </summary>
    public class SessionAddToListParameters : SessionListParameters
    {
        public SessionAddToListParameters(int documentId, int listId, IReadOnlyList<ChemicalRef> chemicals)
            : base(documentId, listId)
        {
            Chemicals = chemicals;
        }

        public IReadOnlyList<ChemicalRef> Chemicals { get; }
    }

    public class SessionAddToListResult : SessionBasicResult
    {
    }

    /// <summary>
    /// Sets the lists of a document to a state it had (undo, redo) or that was saved (open):
    /// the lists are made anew, each under the list it had as parent.
    /// </summary>
    public class SessionRestoreDocumentParameters : SessionListParameters
    {
        public SessionRestoreDocumentParameters(int documentId, SessionListInfo document, IReadOnlyList<SessionListInfo> lists)
            : base(documentId, -1)
        {
            Document = document;
            Lists = lists;
        }

        /// <summary>Gets the document's own record (caption and chemicals); its id is that of the state restored.</summary>
        public SessionListInfo Document { get; }

        /// <summary>Gets the lists, parents before children, with the ids of the state restored.</summary>
        public IReadOnlyList<SessionListInfo> Lists { get; }

        /// <summary>Gets or sets a value indicating whether to keep the ids of the lists (undo, redo); false to give them new ones (a document opened from a file).</summary>
        public bool KeepIds { get; init; } = true;
    }

    /// <summary>
    /// Answer to <see cref="SessionRestoreDocumentParameters"/>: what could not be restored.
    /// </summary>
    public class SessionRestoreDocumentResult : SessionBasicResult
    {
        public IReadOnlyList<string> Messages { get; set; } = new List<string>();
    }
}
