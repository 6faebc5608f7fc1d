using System.Collections.Generic;

namespace RENDALOR.Toolbox.CS.Declarations.GapFilling.Outcome
{
    /// <summary>
    /// The endpoint data of a state put together: one row per data point.
    /// </summary>
    public class OutcomeData
    {
        public PointsData Points { get; set; } = new PointsData();
    }

    /// <summary>
    /// Data points as rows of values.
    /// </summary>
    public class PointsData
    {
        public IEnumerable<IReadOnlyList<double?>> Rows { get; set; } = new List<IReadOnlyList<double?>>();
    }
}
