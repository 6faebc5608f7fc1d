using System.Collections.Generic;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using Toolbox.General.ChemicalList;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Grouping
{
    /// <summary>
    /// Creates a list of chemicals taken from a source list.
    /// </summary>
    public class SessionCreateSubListParameters : SessionListParameters
    {
        /// <param name="listName">Caption of the new list.</param>
        /// <param name="description">Description of the new list, may be null.</param>
        /// <param name="listType">Type of the new list.</param>
        /// <param name="parentListId">Id of the list to put the new list under, -1 for the top of the document.</param>
        /// <param name="documentId">Id of the document that gets the new list.</param>
        /// <param name="sourceListId">Id of the list the chemicals come from.</param>
        /// <param name="chemicals">The chemicals of the new list.</param>
        /// <param name="targetChemical">The target chemical of the new list, may be null.</param>
        /// <param name="isTemporary">True for a list that is not kept in the document.</param>
        public SessionCreateSubListParameters(string listName, string description, ChemListType listType, int parentListId,
            int documentId, int sourceListId, IReadOnlyList<ChemicalRef> chemicals, ChemicalRef targetChemical, bool isTemporary)
            : base(documentId, parentListId)
        {
            ListName = listName;
            Description = description;
            ListType = listType;
            SourceListId = sourceListId;
            Chemicals = chemicals;
            TargetChemical = targetChemical;
            IsTemporary = isTemporary;
        }

        public string ListName { get; }

        public string Description { get; }

        public ChemListType ListType { get; }

        public int SourceListId { get; }

        public IReadOnlyList<ChemicalRef> Chemicals { get; }

        public ChemicalRef TargetChemical { get; }

        public bool IsTemporary { get; }
    }
}
