/*
 * Defines chemical categories for a document's chemical lists: grouping by profiler options, by
 * metabolism map similarity or by prepared session parameters, then subcategorizing by profiler,
 * parameter or subfragment, clustering, combining lists and applying category consistency. The UI
 * variants return the options they used, of the same type the non-UI variants accept, so a UI
 * result can be fed to the matching Define method.
 */
using RENDALOR.Chemistry.Metabolism.MapSimilarity;
using RENDALOR.Toolbox.CS.Declarations.ListCreateOptions;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Grouping;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using Toolbox.UI.WPF.Controls.TwoTierSelection.Misc;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Toolbox.Client.Declarations;
using Toolbox.General.Objects;
using Toolbox.Infrastructure.SidePanel;

namespace Toolbox.Infrastructure.Services
{
    public interface ICategoryDefinitionService
    {
        CategorizationType CurrentCategorizationType { get; }

        Task UiDefineGroupAndGatherData(CategorizationType categorizationType);

        /// <summary>
        /// Returns the resulting list together with the grouping options used, the type
        /// DefineChemicalGroupAsync accepts.
        /// </summary>
        Task<Tuple<IChemicalList, GroupingOptionsItem>> UIDefineChemicalGroupAsync(
            string profilerName, IDocument document, IChemicalList chemicalList);

        /// <summary>
        /// Non-interactive counterpart of UIDefineChemicalGroupAsync; showResultMessage defaults to
        /// true and explicitSources to null.
        /// </summary>
        Task<IChemicalList> DefineChemicalGroupAsync(
            GroupingOptionsItem categorizationOptions, 
            IDocument document,
            IChemicalList chemicalList,
            bool showResultMessage = true,
            IEnumerable<string> explicitSources = null);

        /// <summary>
        /// Takes prepared session parameters instead of grouping options, and no document.
        /// </summary>
        Task<IChemicalList> DefineGroupAsync(
            SessionPrepareCategoryParameters apiParams,
            IChemicalList chemicalList,
            bool showResultMessage = true);

        // Metabolism toolbox api methods
        Task UiDefineWithMetabolismAndGatherData();

        /// <summary>
        /// Metabolism-based counterpart of DefineChemicalGroupAsync, driven by map similarity
        /// options; unlike it, it has no showResultMessage flag.
        /// </summary>
        Task<IChemicalList> DefineChemicalGroupWithMetabolismAsync(
            MapSimilarityOptions options, IDocument document,
            IChemicalList chemicalList,
            IEnumerable<string> explicitSources = null);

        /// <summary>
        /// Returns the list with the map similarity options used, ready to pass to
        /// DefineChemicalGroupWithMetabolismAsync.
        /// </summary>
        Task<Tuple<IChemicalList, MapSimilarityOptions>> UIDefineChemicalGroupWithMetabolismAsync(IDocument document, IChemicalList chemicalList, string preselectedMetabolism = "");

        Task UiSubCategorizeByProfiler();

        Task UiSubCategorizeByParameter();

        Task UiSubCategorizeBySubfragment();

        /// <summary>
        /// Returns only the list, without the subcategorization options that
        /// VisualSubcategorizeByProfiler returns.
        /// </summary>
        Task<IChemicalList> UIDefineSubcategoryAsync(IChemicalList parentList, CategorizationType subcategorizationType);

        /// <summary>
        /// Builds a subcategory from an explicit chemical selection and options, the pair that the
        /// chemical-list overload of VisualSubcategorizeByProfiler returns.
        /// </summary>
        Task<IChemicalList> DefineSubcategoryAsync(IChemicalList parentList,
            IEnumerable<ChemicalRef> chemicals,
            SubcategorizationOptionsItem subCatOptions);

        /// <summary>
        /// Works on a gap-filling state list and returns a state list with the chosen options;
        /// precomputed items keyed by string may be supplied, and transformNames,
        /// closeOnSelectedChemList and isModal all default to true.
        /// </summary>
        Task<Tuple<IGapFillingStateList, SubcategorizationOptionsItem>> VisualSubcategorizeByProfiler(
            IGapFillingStateList workload,
            SubcategorizeDialogMasterViewOptions viewOptions,
            Dictionary<string, Client.Declarations.Subcategorization.IQualifiable> precomputedItems = null,
            string title = "",
            bool transformNames = true,
            bool closeOnSelectedChemList = true,
            bool isModal = true);

        /// <summary>
        /// Chemical-list overload returning chemical references and options, matching the arguments
        /// DefineSubcategoryAsync takes.
        /// </summary>
        Task<Tuple<List<ChemicalRef>, SubcategorizationOptionsItem>> VisualSubcategorizeByProfiler(IChemicalList list, string title = "", bool closeOnSelectedChemList = true);

        /// <summary>
        /// Returns a result producer, while the callback receives a string list, a list of chemical
        /// reference lists and a second string list; the passed cancellation token source lets the
        /// caller cancel the work.
        /// </summary>
        Task<IResultProducer> StartSubcategorizationAsync(
            IChemicalList parentList,
            SubcategorizationOptionsItem subCatOptions,
            CancellationTokenSource cancellationTokenSource,
            Action<IReadOnlyList<string>, IReadOnlyList<IReadOnlyList<ChemicalRef>>, IReadOnlyList<string>> callback);

        /// <summary>
        /// Takes a profiler and a metabolism with their option strings, and returns chemical
        /// references with the options, the same pair DefineSubcategoryAsync consumes.
        /// </summary>
        Task<Tuple<List<ChemicalRef>, SubcategorizationOptionsItem>> GetValidDifferentFromTargetChemIds(
            IChemicalList parentList,
            IProfilerToolboxObjectInfo profiler, 
            string profilerOptions,
            IMetabolismToolboxObjectInfo metabolism,
            string metaboOptions,
            bool combineCategory,
            CancellationTokenSource cancellationTokenSource,
            IEnumerable<string> equalized);

        /// <summary>
        /// Same inputs as GetValidDifferentFromTargetChemIds plus the alerts to remove; here
        /// equalized is optional and defaults to null.
        /// </summary>
        Task<Tuple<List<ChemicalRef>, SubcategorizationOptionsItem>> GetChemIdsWithoutSpecificAlerts(
            IChemicalList parentList,
            IProfilerToolboxObjectInfo profiler,
            string profilerOptions,
            IMetabolismToolboxObjectInfo metabolism,
            string metaboOptions,
            bool combineCategory,
            CancellationTokenSource cancellationToken,
            IEnumerable<string> alertsToRemove,
            IEnumerable<string> equalized = null);

        TTSC.ITwoTierSelection GroupingMethods
        {
            get;
        }

        /// <summary>
        /// Settable pane item for grouping methods, unlike the read-only selection model above.
        /// </summary>
        IPaneItem GroupingMethodsPaneItem
        {
            get;
            set;
        }
        Task UiClusterChemicalList();

        Task UiCombineChemicalLists();

        /// <summary>
        /// Combines the given lists with one logical operation; UiCombineChemicalLists takes no
        /// arguments.
        /// </summary>
        Task<IChemicalList> CombineChemicalListsAsync(List<IChemicalList> lists, LogicalOperation operation);

        Task UiApplyCategoryConsistency();


    }
}
