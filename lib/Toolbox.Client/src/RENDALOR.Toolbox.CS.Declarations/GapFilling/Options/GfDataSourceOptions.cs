using RENDALOR.UoM.Interfaces;
using Toolbox.General.Data;

namespace RENDALOR.Toolbox.CS.Declarations.GapFilling.Options
{
    /// <summary>
    /// A descriptor (or the endpoint) of a gap filling: where its values come from, its name and how they are taken.
    /// </summary>
    public class GfDataSourceOptions
    {
        public GfDataSourceOptions(EnGfDataSourceType sourceType, string name, GfDataOptions dataOptions)
        {
            SourceType = sourceType;
            Name = name;
            DataOptions = dataOptions;
        }

        /// <summary>
        /// A copy of <paramref name="other"/>
        /// </summary>
        public GfDataSourceOptions(GfDataSourceOptions other)
            : this(other.SourceType, other.Name, new GfDataOptions(other.Unit) { AggregationType = other.AggregationType })
        {
        }

        public EnGfDataSourceType SourceType { get; }

        public string Name { get; }

        /// <summary>
        /// The shown name of the descriptor
        /// </summary>
        public string Caption => Name;

        public GfDataOptions DataOptions { get; set; }

        public IUnitInfo Unit => DataOptions?.Unit;

        public DataAggregationType? AggregationType => DataOptions?.AggregationType;

        public override string ToString() => Name;
    }
}
