using System.Collections.Generic;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using Toolbox.General;
using Toolbox.General.ChemicalList;
using Toolbox.General.EndpointTree;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Documents
{
    /// <summary>
    /// Asks for the lists of a document as the session holds them now.
    /// </summary>
    public class SessionGetDocumentParameters : SessionListParameters
    {
        public SessionGetDocumentParameters(int documentId)
            : base(documentId, -1)
        {
        }
    }

    /// <summary>
    /// Answer to <see cref="SessionGetDocumentParameters"/>: the document (its caption and chemicals) and its lists, parents before children.
    /// </summary>
    public class SessionGetDocumentResult : SessionBasicResult
    {
        public SessionListInfo Document { get; set; }

        public StereoMode StereoMode { get; set; }

        public IReadOnlyList<SessionListInfo> Lists { get; set; }
    }

    /// <summary>
    /// A list of a session document.
    /// </summary>
    public class SessionListInfo
    {
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the id of the parent list, the document's id for a top list.
        /// </summary>
        public int ParentId { get; set; }

        public string Caption { get; set; }

        public ChemListType ListType { get; set; }

        public IReadOnlyList<ChemicalRef> Chemicals { get; set; }

        /// <summary>
        /// Gets or sets the chemical the list was made for, or null.
        /// </summary>
        public ChemicalRef TargetChemical { get; set; }

        /// <summary>
        /// Gets or sets the target endpoint of the list and the endpoints relevant to it, or null.
        /// </summary>
        public DesignationOrderedWithRelevant TargetEndpoint { get; set; }

        /// <summary>
        /// Gets or sets the names of the comment rows added to the list's data matrix.
        /// </summary>
        public IReadOnlyList<string> CommentRows { get; set; }
    }
}
