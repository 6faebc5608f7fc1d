using System.Collections.Generic;
using System.Linq;

namespace Toolbox.Client.Declarations.Helpers
{
    /// <summary>
    /// Walks of the tree of chemical lists.
    /// </summary>
    public static class ChemListHelper
    {
        /// <summary>
        /// Every list below <paramref name="list"/>, parents before children, and the list itself first when asked.
        /// </summary>
        public static List<IChemicalList> AllListInTree(this IChemicalList list, bool includeList)
        {
            var lists = list.ChildLists.SelectMany(child => AllListInTree(child, true)).ToList();
            if (includeList)
            {
                lists.Insert(0, list);
            }

            return lists;
        }

        /// <summary>
        /// The lists of the document that are neither <paramref name="list"/>, above it nor below it.
        /// </summary>
        public static List<IChemicalList> AllListsNotInMyPath(this IChemicalList list)
        {
            return AllListInTree(list.Document, false).Where(l => l != list && !list.IsChildOf(l) && !l.IsChildOf(list)).ToList();
        }

        /// <summary>
        /// The lists whose parent is not in <paramref name="lists"/> (deleting a list deletes those below it).
        /// </summary>
        public static List<IChemicalList> RemoveChildLists(this List<IChemicalList> lists)
        {
            return lists.Where(l => !lists.Any(other => other != l && l.IsChildOf(other))).ToList();
        }

        /// <summary>
        /// The state of the user interface with the list (and its document) selected.
        /// </summary>
        public static ToolboxUiState ToUiState(this IChemicalList list)
        {
            return new ToolboxUiState(list.Document, list, null, null);
        }
    }
}
