/*
 * Offers the profilers of the connected client as the only grouping choices and refuses every
 * grouping, subcategorizing, clustering, combining and consistency operation. The constructor
 * builds the selection model once. Each operation member is an expression-bodied method that
 * throws the exception built by NotOffered, so a caller's failure looks the same whatever it asked
 * for. GroupingMethodsPaneItem is the only member that is set from outside.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RENDALOR.Chemistry.Metabolism.MapSimilarity;
using RENDALOR.Toolbox.CS.Declarations.ListCreateOptions;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Grouping;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using Toolbox.Client.Declarations;
using Toolbox.General.Objects;
using Toolbox.Infrastructure.Services;
using Toolbox.Infrastructure.SidePanel;
using Toolbox.Infrastructure.TTSC;
using Toolbox.UI.WPF.Controls.TwoTierSelection.Misc;
using Toolbox.UI.WPF.Controls.TwoTierSelection.Model;

namespace Toolbox.App.Services
{
    /// <summary>
    /// The grouping of chemicals into categories. The program has no Category definition tab: the profilers to group by
    /// are offered, and the grouping commands are not.
    /// </summary>
    [Export(typeof(ICategoryDefinitionService))]
    public class CategoryDefinitionService : ICategoryDefinitionService
    {
        /// <summary>
        /// MEF calls this constructor and supplies the client service, so the service exists before
        /// the selection model is built around it.
        /// </summary>
        [ImportingConstructor]
        public CategoryDefinitionService(IToolboxClientService clientService)
        {
            // The lambda captures the service, not a profiler list, so it reads Client.Profilers
            // each time the model runs it. Each profiler becomes an item under the "Profilers"
            // heading, shown by its caption and carrying the profiler object itself.
            GroupingMethods = new TwoTierSelectionModel(() => clientService.Client.Profilers
                .Select(p => new TwoTierSelectionExtendedItem("Profilers", p.Caption, p)).ToList(), false);
        }

        public CategorizationType CurrentCategorizationType { get; private set; }

        /// <summary>
        /// Get-only and set only in the constructor, so every caller sees the same selection model
        /// for the life of the service.
        /// </summary>
        public ITwoTierSelection GroupingMethods { get; }

        /// <summary>
        /// Left for other code to assign; the service neither reads nor fills it.
        /// </summary>
        public IPaneItem GroupingMethodsPaneItem { get; set; }

        /// <summary>
        /// A throw expression in a method that is not async throws at the call itself. The caller
        /// gets the NotSupportedException before any Task exists, not as a faulted task, so it has
        /// to catch around the call.
        /// </summary>
        public Task UiDefineGroupAndGatherData(CategorizationType categorizationType) => throw NotOffered();

        public Task<Tuple<IChemicalList, GroupingOptionsItem>> UIDefineChemicalGroupAsync(string profilerName, IDocument document, IChemicalList chemicalList) => throw NotOffered();

        public Task<IChemicalList> DefineChemicalGroupAsync(GroupingOptionsItem categorizationOptions, IDocument document, IChemicalList chemicalList,
            bool showResultMessage = true, IEnumerable<string> explicitSources = null) => throw NotOffered();

        public Task<IChemicalList> DefineGroupAsync(SessionPrepareCategoryParameters apiParams, IChemicalList chemicalList, bool showResultMessage = true) => throw NotOffered();

        public Task UiDefineWithMetabolismAndGatherData() => throw NotOffered();

        public Task<IChemicalList> DefineChemicalGroupWithMetabolismAsync(MapSimilarityOptions options, IDocument document, IChemicalList chemicalList,
            IEnumerable<string> explicitSources = null) => throw NotOffered();

        public Task<Tuple<IChemicalList, MapSimilarityOptions>> UIDefineChemicalGroupWithMetabolismAsync(IDocument document, IChemicalList chemicalList,
            string preselectedMetabolism = "") => throw NotOffered();

        public Task UiSubCategorizeByProfiler() => throw NotOffered();

        public Task UiSubCategorizeByParameter() => throw NotOffered();

        public Task UiSubCategorizeBySubfragment() => throw NotOffered();

        public Task<IChemicalList> UIDefineSubcategoryAsync(IChemicalList parentList, CategorizationType subcategorizationType) => throw NotOffered();

        public Task<IChemicalList> DefineSubcategoryAsync(IChemicalList parentList, IEnumerable<ChemicalRef> chemicals, SubcategorizationOptionsItem subCatOptions) => throw NotOffered();

        /// <summary>
        /// Passing precomputed items or view options changes nothing here; the overload throws
        /// before it looks at any argument, null workload included.
        /// </summary>
        public Task<Tuple<IGapFillingStateList, SubcategorizationOptionsItem>> VisualSubcategorizeByProfiler(IGapFillingStateList workload,
            SubcategorizeDialogMasterViewOptions viewOptions, Dictionary<string, Toolbox.Client.Declarations.Subcategorization.IQualifiable> precomputedItems = null,
            string title = "", bool transformNames = true, bool closeOnSelectedChemList = true, bool isModal = true) => throw NotOffered();

        public Task<Tuple<List<ChemicalRef>, SubcategorizationOptionsItem>> VisualSubcategorizeByProfiler(IChemicalList list, string title = "",
            bool closeOnSelectedChemList = true) => throw NotOffered();

        /// <summary>
        /// Neither the cancellation source nor the callback is touched: no result producer is
        /// started and the callback is never invoked.
        /// </summary>
        public Task<IResultProducer> StartSubcategorizationAsync(IChemicalList parentList, SubcategorizationOptionsItem subCatOptions,
            CancellationTokenSource cancellationTokenSource,
            Action<IReadOnlyList<string>, IReadOnlyList<IReadOnlyList<ChemicalRef>>, IReadOnlyList<string>> callback) => throw NotOffered();

        public Task<Tuple<List<ChemicalRef>, SubcategorizationOptionsItem>> GetValidDifferentFromTargetChemIds(IChemicalList parentList,
            IProfilerToolboxObjectInfo profiler, string profilerOptions, IMetabolismToolboxObjectInfo metabolism, string metaboOptions,
            bool combineCategory, CancellationTokenSource cancellationTokenSource, IEnumerable<string> equalized) => throw NotOffered();

        public Task<Tuple<List<ChemicalRef>, SubcategorizationOptionsItem>> GetChemIdsWithoutSpecificAlerts(IChemicalList parentList,
            IProfilerToolboxObjectInfo profiler, string profilerOptions, IMetabolismToolboxObjectInfo metabolism, string metaboOptions,
            bool combineCategory, CancellationTokenSource cancellationToken, IEnumerable<string> alertsToRemove, IEnumerable<string> equalized = null) => throw NotOffered();

        public Task UiClusterChemicalList() => throw NotOffered();

        public Task UiCombineChemicalLists() => throw NotOffered();

        /// <summary>
        /// An empty or null list of lists is refused in the same way as any other input.
        /// </summary>
        public Task<IChemicalList> CombineChemicalListsAsync(List<IChemicalList> lists, LogicalOperation operation) => throw NotOffered();

        public Task UiApplyCategoryConsistency() => throw NotOffered();

        /// <summary>
        /// Builds a new exception on each call, so each throw carries the stack of the member that
        /// raised it. The message names the missing tab rather than the operation.
        /// </summary>
        private static NotSupportedException NotOffered() => new NotSupportedException("The program has no Category definition tab.");
    }
}
