/*
 * Exercises the predefined master-view states and their grouping and sorting options. The items
 * come from MasterViewItems.Item, which skips the items' WPF-dependent constructor. Database items
 * carry a DatabaseDataInfo holding a data count and '#'-separated endpoint paths, and profiler
 * items carry a ToolboxObjectAbout. Each option is asked for an item's groups, a group's sort key
 * or an item's sort key. Missing information must end up in an "Unknown"-style group, a null or
 * int.MinValue, and must not throw.
 */
using System.Linq;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using Toolbox.General.Objects;
using Toolbox.General.Objects.Profiling;
using Toolbox.Infrastructure.TTSC.PredefinedMasterViewStates;
using Xunit;
using static Toolbox.Tests.Infrastructure.MasterViewItems;

namespace Toolbox.Tests.Infrastructure
{
    /// <summary>
    /// Grouping and sorting of the predefined master views of databases, profilers and metabolism simulators.
    /// </summary>
    public class MasterViewStatesTests
    {
        /// <summary>
        /// Data is the item's data count and each path lists endpoint levels from the root down,
        /// separated by '#'.
        /// </summary>
        private static DatabaseToolboxObjectInfo Database(int size, params string[] paths)
            => new DatabaseToolboxObjectInfo { DataInfo = new DatabaseDataInfo { Data = size, PathsList = paths } };

        #region Database Tests

        [Fact]
        public void DatabaseState_GroupsByEndpointRoot_AndSortsByName()
        {
            var state = new PredefinedDatabaseMasterViewState();
            // Two of the three paths share the root "Human Health Hazards".
            var item = Item("ECHA CHEM", Database(10, "Human Health Hazards#Acute Toxicity",
                "Human Health Hazards#Carcinogenicity", "Physical Chemical Properties#Water Solubility"));

            // There is one group per distinct root, so the two paths under the same root give a
            // single group. The groups are sorted here because their order is not part of the
            // rule.
            Assert.Equal(new[] { "Human Health Hazards", "Physical Chemical Properties" },
                state.CurrentGroupingOption.GetGroupsForItem(item).OrderBy(g => g));
            // The default sort's first iteration uses the item's name as its key.
            Assert.Equal("ECHA CHEM", state.CurrentSortingOption.GetItemSortingQuanta(item, 1));
        }

        [Fact]
        public void HazardEffects_OrdersEndpointRootsAsTheEndpointTree_UnknownWhenNoData()
        {
            var option = new VO_Group_Databases_HazardEffects();

            // An object with no DataInfo has no paths, so the item goes to "Unknown" and is not
            // dropped.
            Assert.Equal(new[] { "Unknown" }, option.GetGroupsForItem(Item("no data", new DatabaseToolboxObjectInfo())));
            // Roots get their position in the endpoint tree as sort key. A name that is not a
            // root, such as the empty string, gets null.
            Assert.Equal(3, option.GetGroupSortingQuanta("Human Health Hazards"));
            Assert.Null(option.GetGroupSortingQuanta(""));
        }

        /// <summary>
        /// 199 and 200 pin the first class boundary; each other size samples one class, whose group
        /// must sort at the given index.
        /// </summary>
        [Theory]
        [InlineData(199, 0)]
        [InlineData(200, 1)]
        [InlineData(1000, 2)]
        [InlineData(5000, 3)]
        [InlineData(10000, 4)]
        [InlineData(50000, 5)]
        public void DataSourcesSize_GroupsBySizeClass_InSizeOrder(int size, int groupIndex)
        {
            var option = new VOD_Group_DataSources_Size();

            // Single requires that an item with data falls into exactly one size group.
            string group = option.GetGroupsForItem(Item("db", Database(size))).Single();

            Assert.Equal(groupIndex, option.GetGroupSortingQuanta(group));
        }

        [Fact]
        public void DataSourcesSize_SortsByDataCount_NoInfoFirst()
        {
            var option = new VOD_Sort_DataSources_Size();

            Assert.Equal(1234, option.GetItemSortingQuanta(Item("db", Database(1234))));
            // With no DataInfo the key is int.MinValue, so ascending sorts put such items first.
            // The grouping option below gives them no group at all, not an "Unknown" one.
            Assert.Equal(int.MinValue, option.GetItemSortingQuanta(Item("db", new DatabaseToolboxObjectInfo())));
            Assert.Empty(new VOD_Group_DataSources_Size().GetGroupsForItem(Item("db", new DatabaseToolboxObjectInfo())));
        }

        #endregion

        #region Profiler Tests

        private static ProfilerToolboxObjectInfo Profiler(ToolboxObjectAbout about)
            => new ProfilerToolboxObjectInfo { ObjectAbout = about };

        /// <summary>
        /// Only the donator, URL and extra text pairs vary; the other About fields are fixed filler
        /// that no option here reads.
        /// </summary>
        private static ToolboxObjectAbout About(string donator, string url, params AboutTextPair[] additional)
            => new ToolboxObjectAbout("description", donator, "disclaimer", "authors", url, "name", null, additional);

        [Fact]
        public void ProfilerMetabolismState_GroupsByAboutInfo()
        {
            var state = new MVS_CommonProfilerMetabolism();
            // The extra pairs named "Version" and "Adopted in version" feed the Version and
            // Adopted groupings.
            var item = Item("p", Profiler(About("OECD", "http://x",
                new AboutTextPair("Version", "4.2"), new AboutTextPair("Adopted in version", "4.5"))));

            // Options are picked by display name, and Single fails if that name is missing or
            // repeated.
            string[] Group(string option) => state.GroupingOptions.Single(o => o.Name == option).GetGroupsForItem(item).ToArray();

            Assert.Equal(new[] { "OECD" }, Group("Donator"));
            Assert.Equal(new[] { "4.2" }, Group("Version"));
            // The website grouping only tells whether a URL is present, not what it is.
            Assert.Equal(new[] { "Available" }, Group("Website"));
            Assert.Equal(new[] { "4.5" }, Group("Adopted"));
            // The Website sort key is a boolean written as text.
            Assert.Equal("True", state.SortingOptions.Single(o => o.Name == "Website").GetItemSortingQuanta(item, 1));
        }

        [Fact]
        public void ProfilerMetabolismState_MissingAboutInfoGoesToUnknown()
        {
            var state = new MVS_CommonProfilerMetabolism();
            var noAbout = Item("p", Profiler(null));
            // Two kinds of missing information: no About at all, and an About whose donator and
            // URL are empty strings.
            var emptyAbout = Item("p", Profiler(About("", "")));

            string[] Group(string option, object item)
                => state.GroupingOptions.Single(o => o.Name == option).GetGroupsForItem(item).ToArray();

            Assert.Equal(new[] { "Unknown" }, Group("Donator", noAbout));
            Assert.Equal(new[] { "Unknown" }, Group("Donator", emptyAbout));
            Assert.Equal(new[] { "Unknown" }, Group("Version", emptyAbout));
            // An empty URL goes to "Not available", not to "Unknown" like the other options.
            Assert.Equal(new[] { "Not available" }, Group("Website", emptyAbout));
            // A missing About gives a null sort key, unlike the database size sort, which uses
            // int.MinValue.
            Assert.Null(state.SortingOptions.Single(o => o.Name == "Donator").GetItemSortingQuanta(noAbout, 1));
        }

        [Fact]
        public void GroupByCategory_TakesTheItemsCategory_ElseTheObjectsKind()
        {
            var option = new VO_Group_Category();

            // The test expects no groups for an item of this name even though it holds a
            // metabolism object.
            Assert.Null(option.GetGroupsForItem(Item("Do not account metabolism", new MetabolismToolboxObjectInfo())));
            // A category set on the item takes precedence over the kind of the object behind it.
            Assert.Equal(new[] { "Custom group" }, option.GetGroupsForItem(Item("p", new ProfilerToolboxObjectInfo(), "Custom group")));
            Assert.Equal(new[] { EnCategoryType.CtMechanistic.AsString() },
                option.GetGroupsForItem(Item("p", new ProfilerToolboxObjectInfo { ProfilerType = EnCategoryType.CtMechanistic })));
            // For metabolism, IsObserved picks "Documented", and the default false gives
            // "Simulated".
            Assert.Equal(new[] { "Documented" }, option.GetGroupsForItem(Item("m", new MetabolismToolboxObjectInfo { IsObserved = true })));
            Assert.Equal(new[] { "Simulated" }, option.GetGroupsForItem(Item("m", new MetabolismToolboxObjectInfo())));
            // Databases have no category here, so the option returns null rather than an empty
            // array.
            Assert.Null(option.GetGroupsForItem(Item("d", new DatabaseToolboxObjectInfo())));
        }

        #endregion
    }
}
