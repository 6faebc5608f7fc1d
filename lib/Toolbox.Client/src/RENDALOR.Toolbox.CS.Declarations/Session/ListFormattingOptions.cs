using Toolbox.Client.Declarations;
using Toolbox.General;

namespace RENDALOR.Toolbox.CS.Declarations.Session
{
    /// <summary>
    /// How lists are shown in the document tree.
    /// </summary>
    public class ListFormattingOptions
    {
        /// <summary>Gets or sets a value indicating whether the number of chemicals is shown before the caption.</summary>
        public bool ShowChemicalsCount { get; set; } = true;

        /// <summary>
        /// The text put before the caption of a list.
        /// </summary>
        public string StatisticsPrefix(ListStatistics statistics, IToolboxFormatOptions formatOptions)
        {
            return ShowChemicalsCount ? statistics.ChemicalsCount.ToString(formatOptions.CurrentCulture) : null;
        }
    }
}
