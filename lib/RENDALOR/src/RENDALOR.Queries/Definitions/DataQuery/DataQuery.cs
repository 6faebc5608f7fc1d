namespace RENDALOR.Queries.Definitions.DataQuery
{
    /// <summary>Base of the queries for data.</summary>
    public abstract class DataQuery
    {
        /// <summary>How a queried value relates to the given number.</summary>
        public enum QualifierType
        {
            None,
            Equal,
            Lower,
            LowerOrEqual,
            Greater,
            GreaterOrEqual,
            NotEqual,
            Circa,
            ClosedRange
        }
    }
}
