using RENDALOR.UoM.Interfaces.Operations;

namespace RENDALOR.UoM.Interfaces
{
    /// <summary>A unit of measure: a unit of a ratio family or a label of a qualitative family.</summary>
    public interface IUnitInfo
    {
        /// <summary>Gets the unit text ("mg/L"), or the label of a qualitative family.</summary>
        string Unit { get; }

        string FamilyName { get; }

        IUnitFamily Family { get; }

        DataValueType ValueType { get; }

        /// <summary>Gets the transformation of the unit's values (log units).</summary>
        MathOperation Operations { get; }

        /// <summary>Gets the unit and family, "mg/L (Mass concentration)"; <see cref="IFamilyGroup.Unit(string)"/> reads it back.</summary>
        string FullString { get; }

        bool CanConvertTo(IUnitInfo toUnit);

        /// <summary>Converts a value of this unit to <paramref name="toUnit"/>; null when it cannot.</summary>
        double? ConvertTo(double? value, IUnitInfo toUnit, string structure);

        /// <summary>Finds the unit (label) of <paramref name="toFamily"/> that this unit maps to.</summary>
        bool ConvertTo(double? value, IQualitativeFamily toFamily, out IUnitInfo toUnit, string structure);
    }
}
