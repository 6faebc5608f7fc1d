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
        /// A copy of <paramref name="other"/>.
        /// </summary>
        public GfDataSourceOptions(GfDataSourceOptions other)
            : this(other.SourceType, other.Name, new GfDataOptions(other.Unit) { AggregationType = other.AggregationType })
        {
            SpecificOptions = other.SpecificOptions;
            SpecificOptionsModule = other.SpecificOptionsModule;
            DataUseType = other.DataUseType;
            Identifier = other.Identifier;
            DataOptions.WeightedAggregation = other.DataOptions?.WeightedAggregation;
            DataOptions.Option = other.DataOptions?.Option;
        }

        /// <summary>
        /// Gets or sets the options of the descriptor's calculator (or of the endpoint), or null.
        /// </summary>
        public SpecificOptions SpecificOptions { get; set; }

        /// <summary>
        /// Gets or sets the client module that edits <see cref="SpecificOptions"/>.
        /// </summary>
        public string SpecificOptionsModule { get; set; }

        /// <summary>
        /// Gets or sets what the source is used as (a <see cref="DataUseOptions"/> value).
        /// </summary>
        public long DataUseType { get; set; }

        /// <summary>
        /// Gets or sets the identity of the data source.
        /// </summary>
        public System.Guid Identifier { get; set; }

        /// <summary>
        /// Gets or sets the options the data of the unknown chemicals, of the testing and of the training sets are taken with.
        /// </summary>
        public object UnknownsOptions { get; set; }

        public object TestingOptions { get; set; }

        public object TrainingOptions { get; set; }

        public object TestingsOptions { get; set; }

        public override bool Equals(object obj) =>
            obj is GfDataSourceOptions other && other.SourceType == SourceType && other.Name == Name && Equals(other.Unit, Unit)
            && other.AggregationType == AggregationType && other.DataOptions?.WeightedAggregation == DataOptions?.WeightedAggregation
            && other.SpecificOptions?.GetType() == SpecificOptions?.GetType() && other.SpecificOptions?.Options == SpecificOptions?.Options;

        public override int GetHashCode() => (Name ?? string.Empty).GetHashCode();

        public EnGfDataSourceType SourceType { get; }

        public string Name { get; }

        /// <summary>
        /// Gets the shown name of the descriptor.
        /// </summary>
        public string Caption => Name;

        public GfDataOptions DataOptions { get; set; }

        public IUnitInfo Unit => DataOptions?.Unit;

        public DataAggregationType? AggregationType => DataOptions?.AggregationType;

        public override string ToString() => Name;
    }
}
