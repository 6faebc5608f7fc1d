using System.Collections.Generic;
using System.Globalization;
using Toolbox.General;

namespace RENDALOR.Toolbox.CS.Declarations.Session
{
    /// <summary>
    /// Figures about a chemical list: its chemicals and the lists below it
    /// </summary>
    public class ListStatistics
    {
        public ListStatistics(int chemicalsCount, int subListsCount)
        {
            ChemicalsCount = chemicalsCount;
            SubListsCount = subListsCount;
        }

        public int ChemicalsCount { get; }

        public int SubListsCount { get; }

        /// <summary>
        /// The figures as lines of text
        /// </summary>
        public IEnumerable<string> GetFullStatisticInfo(ListFormattingOptions options, CultureInfo culture)
        {
            yield return string.Format(culture, "Chemicals: {0}", ChemicalsCount);
            if (SubListsCount > 0)
                yield return string.Format(culture, "Lists: {0}", SubListsCount);
        }
    }

    /// <summary>
    /// How lists are shown in the document tree
    /// </summary>
    public class ListFormattingOptions
    {
        /// <summary>Show the number of chemicals before the caption</summary>
        public bool ShowChemicalsCount { get; set; } = true;

        /// <summary>
        /// The text put before the caption of a list
        /// </summary>
        public string StatisticsPrefix(ListStatistics statistics, IToolboxFormatOptions formatOptions)
        {
            return ShowChemicalsCount ? statistics.ChemicalsCount.ToString(formatOptions.CurrentCulture) : null;
        }
    }
}
