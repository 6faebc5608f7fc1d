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

        /// <summary>
        /// Options of the values a toolbox object (a calculator) gives.
        /// </summary>
        public GfDataOptions(ToolboxObjectsMetadata.ToolboxObjectInfo source)
        {
            Option = new ToolboxObjectUseOptions(source);
        }

        /// <summary>
        /// Options with no unit chosen yet.
        /// </summary>
        public GfDataOptions()
        {
        }

        /// <summary>
        /// Gets or sets a value indicating whether the values of a mixture's components are weighted by their share, null when not asked.
        /// </summary>
        public bool? WeightedAggregation { get; set; }

        /// <summary>
        /// Gets or sets the options of the source the values come from (a calculator's, a parameter list's).
        /// </summary>
        public IDataSourceUseOptions Option { get; set; }

        public IUnitInfo Unit { get; set; }

        /// <summary>
        /// Gets or sets how several values of a chemical are aggregated, null for the default.
        /// </summary>
        public DataAggregationType? AggregationType { get; set; }
    }
}
