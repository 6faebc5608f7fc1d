/*
 * Chart source data: an enumerable of IChartContextObject rows, plus a title, a tooltip, axis
 * labels, a builder id string and an InitializeContext step.
 */
using System.Collections.Generic;

namespace Toolbox.General.Charts
{
    /// <summary>
    /// source data for chart 
    /// </summary>
    public interface IChartDescriptor : IEnumerable<IChartContextObject>
    {
        string Title { get; set; }
        string TitleTooltip { get; set; }
        string XLabel { get; set; }
        string YLabel { get; set; }
        string GetBuilderId();
        void InitializeContext();
    }
}
