/*
 * Checks the sorting and grouping options of the subcategorization master views against containers
 * from MasterViewItems.Container. Those containers store outcome flags in GroupingQualifiers and
 * counts in SortingQualifiers under fixed keys. The relevancy and order sorts each run two
 * iterations, each with its own direction. Items without a container, or a null item, must get
 * fallback values rather than fail.
 */
using Toolbox.Client.Declarations.Subcategorization;
using Toolbox.Infrastructure.TTSC.PredefinedMasterViewStates.Subcategorization;
using Xunit;
using static Toolbox.Tests.Infrastructure.MasterViewItems;

namespace Toolbox.Tests.Infrastructure
{
    /// <summary>
    /// Sorting and grouping of the subcategorization dialog's master views (Toolbox.Infrastructure.TTSC.PredefinedMasterViewStates.Subcategorization).
    /// </summary>
    public class SubcategorizationOptionsTests
    {
        /// <summary>
        /// From the rows: IsValid false gives 5 whatever else holds, then ImprovesStatistics false
        /// gives 4, then IsUsed true gives 3. Otherwise an acceptable item gets 1 and the rest get
        /// 2. The first iteration is ascending, so rank 1 sorts first.
        /// </summary>
        [Theory]
        [InlineData(true, true, false, true, 1)]    // converges
        [InlineData(true, true, false, false, 2)]   // improves the statistic
        [InlineData(true, true, true, true, 3)]     // applied, even when it converges
        [InlineData(true, false, false, false, 4)]  // does not improve the statistic
        [InlineData(false, true, true, true, 5)]    // prediction not possible, whatever else holds
        public void SortByRelevancy_RanksByOutcome(bool isValid, bool improves, bool isUsed, bool isAcceptable, int rank)
        {
            var item = Container(isValid, improves, isUsed, isAcceptable);

            Assert.Equal(rank, new SortByRelevancyOption().GetItemSortingQuanta(item, 1));
        }

        [Fact]
        public void SortByRelevancy_ThenByAnaloguesCountDescending()
        {
            var option = new SortByRelevancyOption();

            Assert.Equal(2, option.GetSortingIterationsCount());
            Assert.True(option.IsSortingIterationAscending(1));
            Assert.False(option.IsSortingIterationAscending(2));
            // The second iteration reads the AnaloguesCount qualifier and sorts it in descending
            // order, so larger counts come first among equal ranks.
            Assert.Equal(7, option.GetItemSortingQuanta(Container(analoguesCount: 7), 2));
            // A null item gets int.MinValue instead of throwing.
            Assert.Equal(int.MinValue, option.GetItemSortingQuanta(null, 1));
        }

        [Fact]
        public void SortByOrder_PutsUnusedBeforeUsed_ThenByOrderIndex()
        {
            var option = new SortByOrderOption();

            Assert.Equal(2, option.GetSortingIterationsCount());
            Assert.False(option.IsSortingIterationAscending(1));
            // The first iteration is descending, so unused items (1) come before used ones (-1).
            Assert.Equal(1, option.GetItemSortingQuanta(Container(isUsed: false), 1));
            Assert.Equal(-1, option.GetItemSortingQuanta(Container(isUsed: true), 1));
            Assert.True(option.IsSortingIterationAscending(2));
            Assert.Equal(3, option.GetItemSortingQuanta(Container(orderIndex: 3), 2));
            // A plain item without a container has no OrderIndex, so it gets int.MinValue.
            Assert.Equal(int.MinValue, option.GetItemSortingQuanta(Item("no container"), 2));
        }

        [Fact]
        public void GroupByPriority_SplitsPrimaryFromSecondary_AndCollapsesUnclassified()
        {
            var option = new GroupByPriorityOption();

            Assert.Equal(new[] { "Primary grouping" }, option.GetGroupsForItem(Container(isPrimary: true)));
            Assert.Equal(new[] { "Secondary grouping" }, option.GetGroupsForItem(Container(isPrimary: false)));
            // Items that are not containers go to "Unclassified", which, unlike "Primary
            // grouping", starts collapsed.
            Assert.Equal(new[] { "Unclassified" }, option.GetGroupsForItem(Item("no container")));
            Assert.True(option.IsGroupExpanded("Primary grouping"));
            Assert.False(option.IsGroupExpanded("Unclassified"));
        }

        [Fact]
        public void ScriptingState_SortsByFirstQualifier_AndMarksAdditionalInfoRecommended()
        {
            var state = new ScriptingSubcategorizationMasterViewState();

            // The scripting state's relevancy key is the analogues count. A non-container gets -1,
            // not int.MinValue as in SortByRelevancyOption.
            Assert.Equal(5, state.SortByRelevancy(Container(analoguesCount: 5)));
            Assert.Equal(-1, state.SortByRelevancy(Item("no container")));
            // A container is "Recommended" when its query object is
            // SubcategorizationAdditionalInfo; with a null query object it is only "Available".
            Assert.Equal("Recommended", state.RecommendedItems(Container(queryObject: new SubcategorizationAdditionalInfo())));
            Assert.Equal("Available", state.RecommendedItems(Container()));
        }
    }
}
