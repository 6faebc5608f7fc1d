/*
 * Colours profiler items in the master view by the outcome recorded in their grouping qualifiers,
 * and supplies a legend that shows the same colours. A single static table maps each outcome to a
 * brush. GetItemStyle picks a brush from that table for each item, and GetLegend reads the colours
 * of the same entries, so the legend and the highlighting match as long as both use the table.
 * Items that are not two-tier statistics containers get no highlight.
 */
using System.Collections.Generic;
using RENDALOR.UI.WPF.Tools.Decorators.Models;
using RENDALOR.UI.WPF.Tools.Models;
using System.Windows.Media;
using Toolbox.General.Objects.Profiling;
using Toolbox.Infrastructure.TTSC.PredefinedMasterViewStates.Subcategorization;

namespace Toolbox.Infrastructure.TTSC.PredefinedMasterViewStates.Profilers
{
    public class HighlightProfilesByOutcomeOption : MasterViewHighlightOption
    {
        /// <summary>
        /// Shared by all instances. Every key that GetItemStyle and GetLegend read must be present
        /// here, because the dictionary indexer throws KeyNotFoundException for an absent key.
        /// </summary>
        private static readonly Dictionary<OutcomeType, Brush> BrushDictionary = new Dictionary<OutcomeType, Brush>()
                                                                                    {
                                                                                        {OutcomeType.Converges, Brushes.Green},
                                                                                        {OutcomeType.ImprovesStatistic, Brushes.Cyan},
                                                                                        {OutcomeType.DoesNotImproveStatistic, Brushes.Yellow},
                                                                                        {OutcomeType.PredictionNotPossible, Brushes.Red},
                                                                                        {OutcomeType.Applied, Brushes.Gray},
                                                                                    };
        /// <summary>
        /// Runs once, before the type is first used, so the brushes are frozen before any instance
        /// hands them out.
        /// </summary>
        static HighlightProfilesByOutcomeOption()
        {
            foreach (var brush in BrushDictionary.Values)
            {
                brush.Freeze();
            }
        }

        /// <summary>
        /// The legend needs a Color rather than a Brush; the cast holds because every entry in the
        /// table is a solid brush taken from Brushes.
        /// </summary>
        private Color GetBrushByOutcome(OutcomeType outcome) => ((SolidColorBrush)BrushDictionary[outcome]).Color;
        

        public HighlightProfilesByOutcomeOption()
            : base("Outcome", null)
        {
            PRQL = 1;
        }
        public override bool HasLegend
        {
            get { return true; }
        }
        public override Legend GetLegend()
        {
            var legend = new Legend();
            legend.Description = Name;

            legend.Items = new List<LegendInfo>()
            {
                new ColorLegendInfo("Converges",GetBrushByOutcome(OutcomeType.Converges)),
                new ColorLegendInfo("Improves statistic", GetBrushByOutcome(OutcomeType.ImprovesStatistic)),
                new ColorLegendInfo("Does not improve statistic", GetBrushByOutcome(OutcomeType.DoesNotImproveStatistic)),
                new ColorLegendInfo("Prediction not suitable", GetBrushByOutcome(OutcomeType.PredictionNotPossible)),
                new ColorLegendInfo("Applied or Doesn't modify state", GetBrushByOutcome(OutcomeType.Applied)),
            };

            return legend;
        }
        /// <summary>
        /// The checks run in a fixed order and the first match wins, so an item whose IsUsed
        /// qualifier is true shows gray whatever its other qualifiers say. Example: IsUsed false,
        /// IsValid true, ImprovesStatistics true and IsAcceptable false gives cyan; the same item
        /// with IsAcceptable true gives green.
        /// </summary>
        public override Brush GetItemStyle(object item)
        {
            TwoTierStatisticsItemContainer sContainer = item as TwoTierStatisticsItemContainer;
            // A null brush leaves the item unhighlighted.
            if (sContainer == null) return null;
            if (sContainer.GroupingQualifiers[QualifierConstants.IsUsed]) return BrushDictionary[OutcomeType.Applied]; 

            if (!sContainer.GroupingQualifiers[QualifierConstants.IsValid]) return BrushDictionary[OutcomeType.PredictionNotPossible];
            if (!sContainer.GroupingQualifiers[QualifierConstants.ImprovesStatistics]) return BrushDictionary[OutcomeType.DoesNotImproveStatistic];

            if (sContainer.GroupingQualifiers[QualifierConstants.IsAcceptable]) return BrushDictionary[OutcomeType.Converges];
            if (sContainer.GroupingQualifiers[QualifierConstants.ImprovesStatistics]) return BrushDictionary[OutcomeType.ImprovesStatistic];
            return null;
        }
    }
}
