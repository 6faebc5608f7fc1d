using Toolbox.General.Charts;

namespace RENDALOR.Toolbox.CS.Declarations.Charts
{
    /// <summary>
    /// A column of a chart: the count of one category, linked to the chart's data by its context id.
    /// </summary>
    public abstract class ChartColumn : IChartColumn, IChartContextObject
    {
        protected ChartColumn(int categoryId)
        {
            CategoryId = categoryId;
        }

        public int CategoryId { get; }

        public int ContextId { get; set; }

        /// <summary>
        /// The height of the column.
        /// </summary>
        public abstract int GetCount();

        int IChartColumn.GetCount => GetCount();
    }
}
