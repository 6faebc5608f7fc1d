namespace Toolbox.UI.WPF.Controls.GapFilling.Charts
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using RENDALOR.Toolbox.CS.Declarations.Charts;

    using Toolbox.UI.WPF.Controls.GapFilling.Charts.EndpointVsEndpoint;

    /// <summary>
    /// The chemicals of a bin of an endpoint-against-endpoint chart: the points of one column of a stacked column.
    /// </summary>
    public static class ChartBins
    {
        /// <summary>
        /// The ids of the chemicals in the bin drawn at the stacked column <paramref name="categoryIndex"/>, in the part of the auxiliary category.
        /// </summary>
        public static IReadOnlyList<Guid> ChemicalsOf(ChartDescriptor chart, int categoryIndex, string auxCategory)
        {
            if (chart is not StackedColumnChartDescriptor stacked || categoryIndex < 0 || categoryIndex >= stacked.Columns.Count)
            {
                return new List<Guid>();
            }

            var auxIndex = stacked.GetAuxCategories()?.IndexOf(auxCategory) ?? -1;
            var column = stacked.Columns[categoryIndex].FirstOrDefault(c => c.CategoryId == auxIndex) as EE_Column;
            return column?.Points.Select(p => p.ChemId).Distinct().ToList() ?? new List<Guid>();
        }
    }
}
