using System.Collections.Generic;
using System.Linq;
using Toolbox.Client.Declarations;

namespace Toolbox.Client.Declarations.Helpers
{
    /// <summary>
    /// The lists around a list in its document
    /// </summary>
    public static class ChemListHelper
    {
        /// <summary>
        /// The lists of the document that are neither <paramref name="list"/>, above it nor below it
        /// </summary>
        public static List<IChemicalList> AllListsNotInMyPath(this IChemicalList list)
        {
            return AllListInTree(list.Document, false).Where(l => l != list && !list.IsChildOf(l) && !l.IsChildOf(list)).ToList();
        }

        /// <summary>
        /// The lists below <paramref name="list"/>, and <paramref name="list"/> itself when <paramref name="includeSelf"/>
        /// </summary>
        public static List<IChemicalList> AllListInTree(this IChemicalList list, bool includeSelf)
        {
            var lists = list.ChildLists.SelectMany(child => AllListInTree(child, true)).ToList();
            if (includeSelf)
                lists.Insert(0, list);
            return lists;
        }

        /// <summary>
        /// The lists whose parent is not in <paramref name="lists"/> (deleting a list deletes those below it)
        /// </summary>
        public static List<IChemicalList> RemoveChildLists(this List<IChemicalList> lists)
        {
            return lists.Where(l => !lists.Any(other => other != l && l.IsChildOf(other))).ToList();
        }
    }
}
