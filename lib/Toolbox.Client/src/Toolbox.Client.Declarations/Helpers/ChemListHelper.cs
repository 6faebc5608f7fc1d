using System.Collections.Generic;
using System.Linq;

namespace Toolbox.Client.Declarations.Helpers
{
    /// <summary>
    /// Walks of the tree of chemical lists
    /// </summary>
    public static class ChemListHelper
    {
        /// <summary>
        /// Every list below <paramref name="list"/>, parents before children, and the list itself first when asked
        /// </summary>
        public static IEnumerable<IChemicalList> AllListInTree(IChemicalList list, bool includeList)
        {
            var below = list.ChildLists.SelectMany(child => AllListInTree(child, true));
            return includeList ? below.Prepend(list) : below;
        }

        /// <summary>
        /// The state of the user interface with the list (and its document) selected
        /// </summary>
        public static ToolboxUiState ToUiState(this IChemicalList list)
        {
            return new ToolboxUiState(list.Document, list, null, null);
        }
    }
}
