/*
 * Holds the data points that fall into one category bin of a stacked column. The bin's count is
 * the number of stored points.
 */
namespace Toolbox.UI.WPF.Controls.GapFilling.Charts.EndpointVsEndpoint
{
    using System.Collections.Generic;

    using RENDALOR.Toolbox.CS.Declarations.Charts;
    using RENDALOR.Toolbox.CS.Declarations.GapFilling.Views;

    // ChartColumn
    //  - 1 column per Endpoint Value
    public class EE_Column : ChartColumn
    {
        public List<GfStateViewDataPoint> Points;

        public override int GetCount()
        {
            return Points.Count;
        }

        public EE_Column(int catId, GfStateViewDataPoint point = null) : base(catId)
        {
            Points = new List<GfStateViewDataPoint>();
            // A null point leaves the new column empty, so its count is zero.
            if (point is not null)
            {
                Points.Add(point);
            }
        }
    }
}
