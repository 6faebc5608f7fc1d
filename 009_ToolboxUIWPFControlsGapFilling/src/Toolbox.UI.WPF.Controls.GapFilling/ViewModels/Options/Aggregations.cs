using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using RENDALOR.UoM.Interfaces;
using Toolbox.General.Data;

namespace Toolbox.UI.WPF.Controls.GapFilling.ViewModels.Options
{
    /// <summary>
    /// The names of the aggregations of several values of a chemical.
    /// </summary>
    public static class DataAggregation
    {
        /// <summary>
        /// ConvertBack matches these texts, so each must stay unique; if two were equal, the first
        /// enum value would win. Values not listed fall back to their enum name.
        /// </summary>
        public static string GetDataAggregationName(DataAggregationType aggregation) => aggregation switch
        {
            DataAggregationType.None => "All values",
            DataAggregationType.Minimal => "Minimum",
            DataAggregationType.Maximal => "Maximum",
            DataAggregationType.ArithmeticMean => "Mean",
            DataAggregationType.GeometricMean => "Geometric mean",
            DataAggregationType.Median => "Median",
            DataAggregationType.LowerMedian => "Lower median",
            DataAggregationType.HigherMedian => "Higher median",
            DataAggregationType.Mode => "Mode",
            DataAggregationType.LowestMode => "Lowest mode",
            DataAggregationType.HighestMode => "Highest mode",
            _ => aggregation.ToString()
        };
    }

    /// <summary>
    /// The aggregations that suit the values of a kind of unit.
    /// </summary>
    public static class GapFillingCalculationAggregation
    {
        /// <summary>
        /// For numbers all aggregations; for labels those that pick a value (modes, and for ordered labels the extremes and
        /// medians); with <paramref name="withAll"/> also keeping all values.
        /// </summary>
        public static IEnumerable<DataAggregationType> GetAllRelevantAggregations(DataValueType valueType, bool withAll)
        {
            var result = new List<DataAggregationType>();
            if (withAll)
            {
                // None, meaning all values are kept, comes first when asked for.
                result.Add(DataAggregationType.None);
            }

            switch (valueType)
            {
                case DataValueType.FuzzySet:
                case DataValueType.Qualitative:
                    result.AddRange(new[] { DataAggregationType.Mode, DataAggregationType.LowestMode, DataAggregationType.HighestMode });
                    break;
                case DataValueType.OrderedSet:
                    result.AddRange(new[] { DataAggregationType.Minimal, DataAggregationType.Maximal, DataAggregationType.LowerMedian, DataAggregationType.HigherMedian,
                        DataAggregationType.Mode, DataAggregationType.LowestMode, DataAggregationType.HighestMode });
                    break;
                default:
                    // Numbers take every aggregation but None. Distinct drops repeats that
                    // Enum.GetValues gives when two names share one value.
                    result.AddRange(Enum.GetValues(typeof(DataAggregationType)).Cast<DataAggregationType>().Distinct().Where(a => a != DataAggregationType.None));
                    break;
            }

            // For OrderedSet with withAll, this gives eight items: None, Minimal, Maximal,
            // LowerMedian, HigherMedian, Mode, LowestMode and HighestMode.
            return result.Distinct();
        }
    }

    /// <summary>
    /// Shows an aggregation by its name, and reads the name back.
    /// </summary>
    public class AggregationTypeConverter : IValueConverter
    {
        /// <summary>
        /// A value that is not an aggregation gives null.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is DataAggregationType aggregation ? DataAggregation.GetDataAggregationName(aggregation) : null;

        /// <summary>
        /// Text that matches no name, or a value that is not a string, gives the enum's zero value,
        /// not null.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            Enum.GetValues(typeof(DataAggregationType)).Cast<DataAggregationType>()
                .FirstOrDefault(a => DataAggregation.GetDataAggregationName(a) == value as string);
    }
}
