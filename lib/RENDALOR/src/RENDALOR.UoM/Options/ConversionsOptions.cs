/*
 * Converts values into the preferred destination of their family, looked up by family name in
 * Conversions. The destination is either a ratio unit, where values convert numerically, or a
 * qualitative family, where the source label maps to a label. GetPreferredUnit and
 * GetPreferredFamily only report that destination, while Data and Scallar do the conversion and
 * return false whenever no destination exists or the conversion yields nothing.
 */
using RENDALOR.UoM.Interfaces;
using RENDALOR.UoM.Interfaces.SmoothConvert;

namespace RENDALOR.UoM.Options
{
    /// <summary>
    /// The user's preferred units: converts values to the destination that <see cref="Conversions"/> gives for their family.
    /// </summary>
    public class ConversionsOptions : IUnitConversion
    {
        public ConversionCollection Conversions { get; set; } = new ConversionCollection();

        public bool GetPreferredUnit(IUnitInfo unit, out IUnitInfo preferredUnit)
        {
            ConvertTo destination = Conversions.Destination(unit);
            // For a qualitative destination the preferred unit is that family's BaseUnit. A
            // ConvertTo read back without an IFamilyGroup context has a null ToUnit or
            // QualitativeFamily, so this yields null and the method returns false.
            preferredUnit = destination == null ? null
                : destination.DestinationIsUnit ? destination.ToUnit : destination.QualitativeFamily?.BaseUnit;
            return preferredUnit != null;
        }

        public bool GetPreferredFamily(IUnitInfo unit, out IUnitFamily preferredFamily)
        {
            ConvertTo destination = Conversions.Destination(unit);
            preferredFamily = destination == null ? null
                : destination.DestinationIsUnit ? destination.ToUnit?.Family : destination.QualitativeFamily;
            return preferredFamily != null;
        }

        public bool Data(double? meanValue, double? minValue, double? maxValue, IUnitInfo unit, string structure, out ConvertData result)
        {
            result = null;
            // A null unit gives no destination, so the method returns false before unit is
            // dereferenced below.
            ConvertTo destination = Conversions.Destination(unit);
            if (destination == null)
            {
                return false;
            }
            if (!destination.DestinationIsUnit)
            {
                // Only the label mapping happens here: meanValue, minValue and maxValue are not
                // used, and the result carries the label alone with all values null.
                if (!unit.ConvertTo(meanValue, destination.QualitativeFamily, out IUnitInfo label, structure))
                {
                    return false;
                }
                result = new ConvertData { Unit = label };
                return true;
            }
            IUnitInfo toUnit = destination.ToUnit;
            // Checked first so that an inconvertible unit returns false instead of a result whose
            // values are all null. Each null input value still converts to null on its own, so a
            // range with only a mean gives MinValue and MaxValue null.
            if (!unit.CanConvertTo(toUnit))
            {
                return false;
            }
            result = new ConvertData
            {
                MeanValue = unit.ConvertTo(meanValue, toUnit, structure),
                MinValue = unit.ConvertTo(minValue, toUnit, structure),
                MaxValue = unit.ConvertTo(maxValue, toUnit, structure),
                Unit = toUnit
            };
            return true;
        }

        public bool Scallar(double? value, IUnitInfo unit, out double? result, out IUnitInfo resultUnit, string structure)
        {
            result = null;
            resultUnit = null;
            ConvertTo destination = Conversions.Destination(unit);
            if (destination == null)
            {
                return false;
            }
            if (!destination.DestinationIsUnit)
            {
                // In the qualitative case result stays null and resultUnit is the mapped label.
                return unit.ConvertTo(value, destination.QualitativeFamily, out resultUnit, structure);
            }
            resultUnit = destination.ToUnit;
            // A null value gives a null result and false, even though resultUnit is already set to
            // the destination unit.
            result = unit.ConvertTo(value, resultUnit, structure);
            return result.HasValue;
        }
    }
}
