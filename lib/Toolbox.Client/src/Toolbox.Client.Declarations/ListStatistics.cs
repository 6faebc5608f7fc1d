using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using RENDALOR.Toolbox.CS.Declarations.Results;
using RENDALOR.Toolbox.CS.Declarations.Session;
using RENDALOR.Toolbox.CS.Declarations.Tools;

namespace Toolbox.Client.Declarations
{
    /// <summary>
    /// The counts of chemicals and data of a list, read from the rows of its data matrix.
    /// </summary>
    public class ListStatistics
    {
        public int ChemicalsCount { get; private set; }

        public int SubListsCount { get; private set; }

        /// <summary>
        /// Gets the chemicals with at least one data point in any row.
        /// </summary>
        public int ChemicalsWithDataCount { get; private set; }

        /// <summary>
        /// Gets the data points that are not predictions.
        /// </summary>
        public int MeasuredDataCount { get; private set; }

        public int ChemicalsWithDataForTargetEndpointCount { get; private set; }

        public int MeasuredDataForTargetEndpointCount { get; private set; }

        public int PredictionsCount { get; private set; }

        /// <summary>
        /// Counts the data points of every chemical of <paramref name="list"/> in its top rows and in its target endpoint's row.
        /// </summary>
        public static ListStatistics Of(IChemicalList list)
        {
            var statistics = new ListStatistics { ChemicalsCount = list.Count, SubListsCount = list.ChildLists.Count };
            var target = list.TargetEndpoint?.Producer;
            for (var i = 0; i < list.Count; i++)
            {
                var chemical = list.Chemical(i);
                var points = list.RootProducers.SelectMany(p => p.GetResults(chemical, false)).OfType<ToolboxDataPointResult>().ToList();
                if (points.Count > 0)
                {
                    statistics.ChemicalsWithDataCount++;
                }

                statistics.PredictionsCount += points.Count(p => p.IsPredictionResult());
                statistics.MeasuredDataCount += points.Count(p => !p.IsPredictionResult());

                if (target == null)
                {
                    continue;
                }

                var targetPoints = target.GetResults(chemical, false).OfType<ToolboxDataPointResult>().ToList();
                if (targetPoints.Count > 0)
                {
                    statistics.ChemicalsWithDataForTargetEndpointCount++;
                }

                statistics.MeasuredDataForTargetEndpointCount += targetPoints.Count(p => !p.IsPredictionResult());
            }
            return statistics;
        }

        /// <summary>
        /// The lines of the list's tooltip in the document tree.
        /// </summary>
        public IEnumerable<string> GetFullStatisticInfo(ListFormattingOptions options, CultureInfo culture)
        {
            yield return string.Format(culture, "Chemicals: {0}", ChemicalsCount);
            if (SubListsCount > 0)
            {
                yield return string.Format(culture, "Lists: {0}", SubListsCount);
            }

            yield return string.Format(culture, "Chemicals with data: {0}", ChemicalsWithDataCount);
            yield return string.Format(culture, "Measured data: {0}", MeasuredDataCount);
            yield return string.Format(culture, "Predictions: {0}", PredictionsCount);
        }
    }
}
