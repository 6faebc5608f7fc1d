using System.Collections.Generic;
using System.Linq;
using Toolbox.General.Charts;

namespace RENDALOR.Toolbox.CS.Declarations.Charts
{
    /// <summary>
    /// A chart of stacked columns: one stacked column per category, each made of columns of the auxiliary categories.
    /// </summary>
    public abstract class StackedColumnChartDescriptor : ChartDescriptor
    {
        public List<ChartStackedColumn> Columns { get; set; } = new List<ChartStackedColumn>();

        /// <summary>
        /// The categories along the axis (one per stacked column).
        /// </summary>
        public abstract IList<string> GetCategories();

        /// <summary>
        /// The categories a stacked column is split in.
        /// </summary>
        public abstract IList<string> GetAuxCategories();

        public override IEnumerator<IChartContextObject> GetEnumerator() =>
            Columns.SelectMany(stack => stack).Cast<IChartContextObject>().GetEnumerator();
    }
}
