using Toolbox.General.Data;

namespace RENDALOR.Toolbox.CS.Declarations.GapFilling.Options
{
    /// <summary>
    /// How the state's calculation takes the data: the aggregation of several values of a chemical.
    /// </summary>
    public class GfCalculationOptions
    {
        public DataAggregationType DataAggregationType { get; set; } = DataAggregationType.None;
    }
}
