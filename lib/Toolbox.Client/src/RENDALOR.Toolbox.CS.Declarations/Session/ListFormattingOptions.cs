using Toolbox.Client.Declarations;
using Toolbox.General;

namespace RENDALOR.Toolbox.CS.Declarations.Session
{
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
