using Toolbox.General;

namespace Toolbox.Client.Declarations
{
    /// <summary>
    /// A document: the root list of a tree of chemical lists.
    /// </summary>
    public partial interface IDocument : IChemicalList
    {
        IToolboxClient OwnerClient { get; }

        StereoMode StereoMode { get; }

        IChemicalList FindListById(int listId);

        /// <summary>
        /// Gets the document itself and every list below it.
        /// </summary>
        System.Collections.Generic.IEnumerable<IChemicalList> AllLists { get; }
    }
}
