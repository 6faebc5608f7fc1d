using System.Collections.Generic;
using System.Linq;
using Toolbox.General;
using Toolbox.General.ChemicalList;

namespace Toolbox.Client.Declarations.DataStructures
{
    /// <summary>
    /// A document of the client: the root list of a tree of chemical lists.
    /// </summary>
    public partial class Document : ChemicalList, IDocument
    {
        internal Document(IToolboxClient ownerClient, int id, string caption, StereoMode stereoMode)
            : base(null, null, id, caption, StereoModeListType(stereoMode))
        {
            OwnerClient = ownerClient;
            StereoMode = stereoMode;
        }

        public IToolboxClient OwnerClient { get; }

        public StereoMode StereoMode { get; }

        /// <summary>
        /// Gets the document itself and every list below it.
        /// </summary>
        public IEnumerable<IChemicalList> AllLists => Descendants(this).Prepend(this);

        public IChemicalList FindListById(int listId) => AllLists.FirstOrDefault(l => l.Id == listId);

        private static IEnumerable<IChemicalList> Descendants(IChemicalList list) =>
            list.ChildLists.SelectMany(child => Descendants(child).Prepend(child));

        private static ChemListType StereoModeListType(StereoMode stereoMode) => stereoMode switch
        {
            StereoMode.AccountStereo => ChemListType.Document25D,
            StereoMode.TautomericSet => ChemListType.DocumentTautoSet,
            _ => ChemListType.Document2D
        };
    }
}
