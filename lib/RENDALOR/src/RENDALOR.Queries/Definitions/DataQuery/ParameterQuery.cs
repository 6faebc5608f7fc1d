namespace RENDALOR.Queries.Definitions.DataQuery
{
    /// <summary>A number with its qualifier.</summary>
    public class ValueQueryDefinition
    {
        public ValueQueryDefinition(DataQuery.QualifierType qualifier, double value)
        {
            Qualifier = qualifier;
            Value = value;
        }

        public DataQuery.QualifierType Qualifier { get; set; }

        public double Value { get; set; }
    }

    /// <summary>Bounds and mean of a numeric value, in <see cref="Unit"/>.</summary>
    public class ExperimentalValueQuery
    {
        public ValueQueryDefinition MinValue { get; set; }

        public ValueQueryDefinition MaxValue { get; set; }

        public ValueQueryDefinition MeanValue { get; set; }

        public string Unit { get; set; }
    }

    /// <summary>Numeric descriptor <see cref="Name"/> with its <see cref="Value"/>.</summary>
    public class ParameterQuery
    {
        public ParameterQuery(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        public ExperimentalValueQuery Value { get; set; }
    }
}
