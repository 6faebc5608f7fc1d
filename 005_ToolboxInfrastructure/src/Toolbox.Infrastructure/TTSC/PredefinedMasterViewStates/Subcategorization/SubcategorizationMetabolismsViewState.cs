/*
 * Sets up the metabolisms master view for subcategorization. The sort order comes from the
 * constructor argument, and highlighting uses a generic highlight option that calls back into this
 * class's own GetItemStyle. The outcome-to-brush table and the order of checks match the profiler
 * outcome highlighting. The entry whose name is the translated "DoNotAccountMetabolism" text is
 * handled separately: it is never highlighted and always passes the required-metabolisms filter.
 */
using System.Collections.Generic;
using System.Windows.Media;
using RENDALOR.Localization;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using RENDALOR.UI.WPF.Tools.Decorators.Models;
using Toolbox.Infrastructure.Properties;

namespace Toolbox.Infrastructure.TTSC.PredefinedMasterViewStates.Subcategorization
{
    public class SubcategorizationMetabolismsViewState : PredefinedMetabolismsMasterViewState
    {
        /// <summary>
        /// Shared by all instances and frozen once in the static constructor. Every outcome that
        /// GetItemStyle reads must have an entry.
        /// </summary>
        private static readonly Dictionary<OutcomeType, Brush> BrushDictionary = new Dictionary<OutcomeType, Brush>()
        {
            {OutcomeType.Converges, Brushes.Green},
            {OutcomeType.ImprovesStatistic, Brushes.Cyan},
            {OutcomeType.DoesNotImproveStatistic, Brushes.Yellow},
            {OutcomeType.PredictionNotPossible, Brushes.Red},
            {OutcomeType.Applied, Brushes.Gray},
        };

        static SubcategorizationMetabolismsViewState()
        {
            foreach (var brush in BrushDictionary.Values)
            {
                brush.Freeze();
            }
        }

        /// <param name="sortType">0: sort by relevancy, otherwise by the order of use.</param>
        public SubcategorizationMetabolismsViewState(int sortType)
        {
            MasterViewSortOption sortOption = sortType == 0 ? new SortByRelevancyOption() : new SortByOrderOption();
            SortingOptions.Add(sortOption);
            CurrentSortingOption = sortOption;

            // Passes the private method as a delegate instead of subclassing, so the highlight
            // rules live in this class.
            var outcomeOption = new MasterViewHighlightOption("Outcome", GetItemStyle);
            HighlightingOptions.Add(outcomeOption);
            CurrentHighlightingOption = outcomeOption;
        }

        /// <summary>
        /// The first matching check wins. IsUsed is tested before validity, so a used metabolism
        /// shows gray even if it is invalid.
        /// </summary>
        private Brush GetItemStyle(object item)
        {
            TwoTierStatisticsItemContainer sContainer = item as TwoTierStatisticsItemContainer;
            if (sContainer == null) return null;

            // The translated text is fetched on each call, so the match follows the current
            // language resources.
            if (sContainer.Name == Lang.ResourceManager.Translate("DoNotAccountMetabolism")) return null;
            
            if (sContainer.GroupingQualifiers[QualifierConstants.IsUsed]) return BrushDictionary[OutcomeType.Applied];
            if (!sContainer.GroupingQualifiers[QualifierConstants.IsValid]) return BrushDictionary[OutcomeType.PredictionNotPossible];
            if (!sContainer.GroupingQualifiers[QualifierConstants.ImprovesStatistics]) return BrushDictionary[OutcomeType.DoesNotImproveStatistic];

            if (sContainer.GroupingQualifiers[QualifierConstants.IsAcceptable]) return BrushDictionary[OutcomeType.Converges];
            if (sContainer.GroupingQualifiers[QualifierConstants.ImprovesStatistics]) return BrushDictionary[OutcomeType.ImprovesStatistic];
            return null;
        }

        /// <summary>
        /// Keeps containers whose ImprovesStatistics qualifier is true, plus the no-metabolism
        /// entry. That entry is recognised by its metabolism caption here, not by the container
        /// name that GetItemStyle checks. Non-containers are dropped.
        /// </summary>
        private bool FilterRequiredMetabolisms(object item)
        {
            TwoTierStatisticsItemContainer sContainer = item as TwoTierStatisticsItemContainer;

            if (sContainer == null)
                return false;

            MetabolismToolboxObjectInfo asMetabolism = sContainer.ToolboxObject as MetabolismToolboxObjectInfo;

            if (asMetabolism != null && asMetabolism.Caption == Lang.ResourceManager.Translate("DoNotAccountMetabolism"))
                return true;

            return sContainer.GroupingQualifiers[QualifierConstants.ImprovesStatistics];
        }
    }
}
