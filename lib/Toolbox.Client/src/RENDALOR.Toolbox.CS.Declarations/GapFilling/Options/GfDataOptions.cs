using RENDALOR.UoM.Interfaces;
using Toolbox.General.Data;

namespace RENDALOR.Toolbox.CS.Declarations.GapFilling.Options
{
    /// <summary>
    /// How the values of a descriptor or of the endpoint are taken: their unit and aggregation.
    /// </summary>
    public class GfDataOptions
    {
        public GfDataOptions(IUnitInfo unit)
        {
            Unit = unit;
        }

        public IUnitInfo Unit { get; set; }

        /// <summary>
        /// How several values of a chemical are aggregated, null for the default
        /// </summary>
        public DataAggregationType? AggregationType { get; set; }
    }
}
