using System.Collections.Generic;

namespace RENDALOR.UoM.Interfaces
{
    /// <summary>A family of ordered labels (nominal or ordinal scale).</summary>
    public interface IQualitativeFamily : IUnitFamily
    {
        /// <summary>Gets the labels, in the family's order.</summary>
        IReadOnlyList<IUnitInfo> Units { get; }

        /// <summary>Gets the family's empty label: a value of the family with no label chosen.</summary>
        IUnitInfo BaseUnit { get; }

        /// <summary>Gets the type of the values: <see cref="DataValueType.OrderedSet"/> for an ordinal, <see cref="DataValueType.FuzzySet"/> for a nominal scale.</summary>
        DataValueType UnitType { get; }

        bool ContainsUnit(string unit);
    }
}
