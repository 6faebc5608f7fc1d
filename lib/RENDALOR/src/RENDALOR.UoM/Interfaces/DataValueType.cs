namespace RENDALOR.UoM.Interfaces
{
    /// <summary>Kind of the values of a unit.</summary>
    public enum DataValueType
    {
        Unknown,
        /// <summary>The empty label of a qualitative family.</summary>
        NoData,
        Constant,
        /// <summary>A label of a qualitative family.</summary>
        Qualitative,
        /// <summary>Ordinal labels.</summary>
        OrderedSet,
        /// <summary>Nominal labels.</summary>
        FuzzySet,
        RealInterval,
        /// <summary>Values of a ratio unit.</summary>
        BiunivocalSubSet
    }
}
