/*
 * Developer-only size grouping and sorting for databases, keyed on the integer DataInfo.Data.
 * BasicDataSourceMasterViewState adds both only when a debugger is attached.
 */
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using RENDALOR.UI.WPF.Tools.Decorators.Models;
using System;
using System.Collections.Generic;

namespace Toolbox.Infrastructure.TTSC.PredefinedMasterViewStates
{
    public class VOD_Group_DataSources_Size : MasterViewGroupOption
    {
        /// <summary>
        /// Bucket labels in ascending order. Their index is both the bucket chosen below and the
        /// group sort key, so reordering the list changes both.
        /// </summary>
        static List<string> dtsGroups = new List<string>()
            {
                "Very small (< 200)",
                "Small (up to 1K)",
                "Medium (up to 5K)",
                        "Large (up to 10K)",
                        "Very large (up to 50K)",
                        "Massive (> 50K)"
            };

        public VOD_Group_DataSources_Size() : base("DEV: Size", null)
        {
        }

        public override IEnumerable<string> GetGroupsForItem(object x)
        {
            List<string> result = new List<string>();
            // Items that are not database entries, or that have no DataInfo, get an empty list and
            // so belong to no group.
            if (x is TwoTierSelectionExtendedItem myItem && myItem.ToolboxObject is DatabaseToolboxObjectInfo dbObj)
            {
                if (dbObj.DataInfo != null)
                {
                    int size = dbObj.DataInfo.Data;

                    // Upper bounds are exclusive: 199 is very small, 1000 is medium rather than
                    // small, 50000 is massive, and a negative value is very small.
                    if (size < 200)
                        result.Add(dtsGroups[0]);
                    else if (size < 1000)
                        result.Add(dtsGroups[1]);
                    else if (size < 5000)
                        result.Add(dtsGroups[2]);
                    else if (size < 10000)
                        result.Add(dtsGroups[3]);
                    else if (size < 50000)
                        result.Add(dtsGroups[4]);
                    else
                        result.Add(dtsGroups[5]);
                }
            }

            return result;
        }

        public override object GetGroupSortingQuanta(string group)
        {
            return dtsGroups.IndexOf(group);
        }
    }

    public class VOD_Sort_DataSources_Size : MasterViewSortOption
    {
        /// <summary>
        /// The null second argument takes the place of the key lambda that
        /// BasicTTSCMasterViewDecoratorState passes, because this class computes the key in its
        /// override.
        /// </summary>
        public VOD_Sort_DataSources_Size() : base("DEV: Size", null)
        {
        }
        public override object GetItemSortingQuanta(object item, int sortingIteration = 1)
        {
            if (item is TwoTierSelectionExtendedItem extendedItem)
                if (extendedItem.ToolboxObject is DatabaseToolboxObjectInfo dbObj)
                    if (dbObj.DataInfo != null)
                    {
                        return dbObj.DataInfo.Data;
                    }

            // Entries without database data sort at int.MinValue, below every real size.
            return int.MinValue;
        }
    }

}
