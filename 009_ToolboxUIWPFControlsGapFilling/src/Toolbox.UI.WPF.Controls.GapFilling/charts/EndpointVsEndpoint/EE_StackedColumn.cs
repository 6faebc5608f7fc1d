/*
 * Stacked column whose bins are EE_Column children keyed by category id.
 */
namespace Toolbox.UI.WPF.Controls.GapFilling.Charts.EndpointVsEndpoint
{
    using System.Linq;

    using RENDALOR.Toolbox.CS.Declarations.Charts;
    using RENDALOR.Toolbox.CS.Declarations.GapFilling.Views;

    // StackedColumn
    public class EE_StackedColumn : ChartStackedColumn
    {
        public void AddPointToBin(int auxId, GfStateViewDataPoint point)
        {
            // Takes the first child with this id. If there is none, a new column seeded with the
            // point is added; otherwise the point is appended to the existing column.
            var column = this.FirstOrDefault(x => x.CategoryId == auxId) as EE_Column;
            if (column is null)
                this.Add(new EE_Column(auxId, point));
            else
                column.Points.Add(point);
        }
    }
}
