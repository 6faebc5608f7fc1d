/*
 * Gives sort keys for relevancy groups. The translated labels Suitable, Plausible and Unclassified
 * are built once, when the static list is initialized, and sort by their position, 0 to 2. Any
 * other name gets -1 from IndexOf.
 */
using System.Collections.Generic;
namespace Toolbox.Infrastructure.TTSC.PredefinedMasterViewStates
{
    public class GroupByRelevacyHelper
    {
        #region Data members

        static List<string> dtrGroups = new List<string>()
            {
                RENDALOR.Localization.ResourceManagerExtensions.Translate(Toolbox.Infrastructure.Properties.Lang.ResourceManager, "Category.Suitable"),
                RENDALOR.Localization.ResourceManagerExtensions.Translate(Toolbox.Infrastructure.Properties.Lang.ResourceManager, "Category.Plausible"),
                RENDALOR.Localization.ResourceManagerExtensions.Translate(Toolbox.Infrastructure.Properties.Lang.ResourceManager, "Category.Unclassified")
            };
        #endregion/Data members

        #region Sorting
        public static object GetSortingQuanta(string group)
        {
            return dtrGroups.IndexOf(group);
        }
        #endregion/Sorting
    }
}
