/*
 * Builds the database master view from two parts: relevancy color and group options tied to the
 * owning state, and a grouping by hazard-effect root that reads each database's data paths. By the
 * time MVS_Databases runs, its base constructors have already added the name sort, the debug-only
 * size options and the hazard grouping as current. It then adds two highlight options, makes the
 * selected-endpoint one current, and adds two relevancy groupings without changing the current
 * grouping.
 */
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using RENDALOR.UI.WPF.Tools.Decorators.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Toolbox.Infrastructure.TTSC.PredefinedMasterViewStates
{
    public class VO_Color_Databases_SelectedEndpoint : VO_Color_Relevant
    {
        public VO_Color_Databases_SelectedEndpoint(MasterViewDecoratorState state) : base(state, ViewByRelevancyMode.ColorDatabasesBySelectedEndpoint)
        { }
    }

    public class VO_Color_Databases_TargetEndpoint : VO_Color_Relevant
    {
        public VO_Color_Databases_TargetEndpoint(MasterViewDecoratorState state) : base(state, ViewByRelevancyMode.ColorDatabasesByTargetEndpoint)
        { }
    }

    class VO_Group_Databases_DataForSelectedEndpoint : VO_Group_Relevant
    {
        public VO_Group_Databases_DataForSelectedEndpoint(MasterViewDecoratorState state):base(state, ViewByRelevancyMode.GroupByDataForSelectedEndpoint)
        { }
        
    }

    public class VO_Group_Databases_DataForTargetEndpoint : VO_Group_Relevant
    {
        public VO_Group_Databases_DataForTargetEndpoint(MasterViewDecoratorState state) : base(state, ViewByRelevancyMode.GroupByDataForTargetEndpoint)
        { }
    }

    public class VO_Group_Databases_HazardEffects : MasterViewGroupOption
    {
        /// <summary>
        /// Sets the order used to sort groups. The labels are translated once, when the static
        /// field is initialized, except the last entry, which is a literal. A group name must equal
        /// one of these strings exactly to get a position.
        /// </summary>
        public static readonly ReadOnlyCollection<string> EndpointRootsOrder = new ReadOnlyCollection<string>(new List<string>
        {
            RENDALOR.Localization.ResourceManagerExtensions.Translate(Toolbox.Infrastructure.Properties.Lang.ResourceManager,"Category."+Upper("Physical Chemical Properties")),
            RENDALOR.Localization.ResourceManagerExtensions.Translate(Toolbox.Infrastructure.Properties.Lang.ResourceManager,"Category."+Upper("Environmental Fate and Transport")),
            RENDALOR.Localization.ResourceManagerExtensions.Translate(Toolbox.Infrastructure.Properties.Lang.ResourceManager,"Category."+Upper("Ecotoxicological Information")),
            RENDALOR.Localization.ResourceManagerExtensions.Translate(Toolbox.Infrastructure.Properties.Lang.ResourceManager,"Category."+Upper("Human Health Hazards")),
            RENDALOR.Localization.ResourceManagerExtensions.Translate(Toolbox.Infrastructure.Properties.Lang.ResourceManager,"Category."+Upper("Intermediate effects - mechanistic information")),
            "Observed metabolism",
        });
        /// <summary>
        /// Joins the words of a phrase, leaving the first word as it is and upper-casing the first
        /// letter of each later word. For example, "Physical Chemical Properties" becomes
        /// "PhysicalChemicalProperties", and "Intermediate effects - mechanistic information"
        /// becomes "IntermediateEffects-MechanisticInformation".
        /// </summary>
        private static string Upper(string strSource)
        {
            string[] words = strSource.Split(' ');
            var builder = new System.Text.StringBuilder();
            foreach (string w in words)
            {
                if (builder.Length == 0)
                    builder.Append(w);
                else
                {
                    builder.Append(char.ToUpper(w[0]));
                    if (w.Length > 1)
                        builder.Append(w.Substring(1));
                }
            }
            return builder.ToString();
        }
        public override object GetGroupSortingQuanta(string group)
        {
            // A null or empty group gets null. Any other name gets its index in
            // EndpointRootsOrder, or -1 when it is not listed.
            if (string.IsNullOrEmpty(group)) return null;

            return EndpointRootsOrder.IndexOf(group);
        }
        public override IEnumerable<string> GetGroupsForItem(object item)
        {

            // Items must be TwoTierSelectionExtendedItem. An object that is not a database, or a
            // database without data info or paths, goes into the literal "Unknown" group.
            var db = ((item as TwoTierSelectionExtendedItem).ToolboxObject as DatabaseToolboxObjectInfo);

            if (db?.DataInfo == null || db.DataInfo.PathsList == null)
                return new[] { "Unknown" };

            IReadOnlyList<string> paths = db.DataInfo.PathsList;
            HashSet<string> groups = new HashSet<string>(); 

            foreach (var path in paths)
            {
                // The text before the first '#' names the group, so "A#B#C" gives "A", and a path
                // with no '#' gives itself. The hash set keeps one entry per root, however many
                // paths share it.
                var parts = path.Split('#');
                if (parts?.Length > 0)
                {
                    groups.Add(parts[0]);
                }
            }
            return groups;          
        }
    }

    public class MVS_Databases : PredefinedDatabaseMasterViewState
    {
        public MVS_Databases(Guid id = default) : base(id)
        {
            var colorRelevant = new VO_Color_Databases_SelectedEndpoint(this);
            HighlightingOptions.Add(colorRelevant);
            HighlightingOptions.Add(new VO_Color_Databases_TargetEndpoint(this));

            CurrentHighlightingOption = colorRelevant;
            GroupingOptions.Add(new VO_Group_Databases_DataForSelectedEndpoint(this));
            GroupingOptions.Add(new VO_Group_Databases_DataForTargetEndpoint(this));
        }
    }
}
