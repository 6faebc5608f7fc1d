using RENDALOR.UoM.Interfaces;
using RENDALOR.UoM.Interfaces.Operations;

namespace RENDALOR.UoM
{
    /// <summary>A unit of a <see cref="RatioFamily"/> or a label of a <see cref="QualitativeFamily"/>.</summary>
    public class UnitInfo : IUnitInfo
    {
        private readonly UnitFamily _family;

        internal UnitInfo(UnitFamily family, string unit, string name, double factor, MathOperation operation, DataValueType valueType)
        {
            _family = family;
            Unit = unit;
            Name = name;
            Factor = factor;
            Operations = operation;
            ValueType = valueType;
        }

        public string Unit { get; }

        /// <summary>Gets the long name ("Hours") by which the family also finds the unit.</summary>
        internal string Name { get; }

        /// <summary>Gets a value of the unit, taken back through <see cref="Operations"/>, times the factor is the value in the base unit.</summary>
        internal double Factor { get; }

        public MathOperation Operations { get; }

        public DataValueType ValueType { get; }

        public IUnitFamily Family => _family;

        public string FamilyName => _family.Name;

        public string FullString => Unit + " (" + FamilyName + ")";

        public bool CanConvertTo(IUnitInfo toUnit) => _family.CanConvert(this, toUnit);

        public double? ConvertTo(double? value, IUnitInfo toUnit, string structure)
        {
            if (!value.HasValue || toUnit == null)
            {
                return null;
            }
            return _family.Convert(this, value.Value, toUnit);
        }

        public bool ConvertTo(double? value, IQualitativeFamily toFamily, out IUnitInfo toUnit, string structure)
        {
            return _family.ConvertTo(this, toFamily, out toUnit);
        }

        public override bool Equals(object obj) => obj is UnitInfo other && other.Unit == Unit && other._family.Equals(_family);

        public override int GetHashCode() => Unit.GetHashCode() ^ _family.GetHashCode();

        public override string ToString() => Unit;
    }
}
