using System.Collections;
using System.Collections.Generic;
using Toolbox.General.Charts;

namespace RENDALOR.Toolbox.CS.Declarations.Charts
{
    /// <summary>
    /// The source data of a chart: its titles and the objects (columns) a chart builder draws, each with its context id.
    /// </summary>
    public abstract class ChartDescriptor : IChartDescriptor
    {
        public string Title { get; set; }

        public string TitleTooltip { get; set; }

        public string XLabel { get; set; }

        public string YLabel { get; set; }

        public virtual string GetBuilderId() => ChartBuilderGuids.Default;

        /// <summary>
        /// Numbers the context objects of the chart in the order they are drawn.
        /// </summary>
        public void InitializeContext()
        {
            var id = 0;
            foreach (var contextObject in this)
            {
                contextObject.ContextId = id++;
            }
        }

        public abstract IEnumerator<IChartContextObject> GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
