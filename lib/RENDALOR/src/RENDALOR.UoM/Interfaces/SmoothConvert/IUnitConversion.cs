namespace RENDALOR.UoM.Interfaces.SmoothConvert
{
    /// <summary>Converts values to the units preferred for their families.</summary>
    public interface IUnitConversion
    {
        /// <summary>The preferred unit for values of <paramref name="unit"/>; false when its family has none.</summary>
        bool GetPreferredUnit(IUnitInfo unit, out IUnitInfo preferredUnit);

        /// <summary>The preferred family for values of <paramref name="unit"/>; false when its family has none.</summary>
        bool GetPreferredFamily(IUnitInfo unit, out IUnitFamily preferredFamily);

        /// <summary>Converts a value with its range to the preferred unit.</summary>
        bool Data(double? meanValue, double? minValue, double? maxValue, IUnitInfo unit, string structure, out ConvertData result);

        /// <summary>Converts a value to the preferred unit.</summary>
        bool Scallar(double? value, IUnitInfo unit, out double? result, out IUnitInfo resultUnit, string structure);
    }
}
