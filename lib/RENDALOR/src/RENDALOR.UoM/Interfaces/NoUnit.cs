/*
 * Provides the one unit object for values whose unit is unknown, together with a private family
 * that owns it. The unit has empty text and converts only to another NoUnit, passing the value
 * through unchanged; it maps to no qualitative label. Its family recognises only null or empty
 * unit text, in line with FamilyGroup.Unit returning UnknownDataType for such text.
 */
using RENDALOR.UoM.Interfaces.Operations;
using RENDALOR.UoM.Interfaces.ScaleDeclarations;

namespace RENDALOR.UoM.Interfaces
{
    /// <summary>The unit of a value whose unit is not known.</summary>
    public sealed class NoUnit : IUnitInfo
    {
        /// <summary>
        /// The private constructor makes this the only instance that code outside the class can
        /// obtain.
        /// </summary>
        public static readonly NoUnit UnknownDataType = new NoUnit();

        private static readonly NoUnitFamily TheFamily = new NoUnitFamily();

        private NoUnit()
        {
        }

        /// <summary>The unit of a value with no unit.</summary>
        public static IUnitInfo NoUnitInfo() => UnknownDataType;

        public string Unit => string.Empty;

        public string FamilyName => TheFamily.Name;

        public IUnitFamily Family => TheFamily;

        public DataValueType ValueType => DataValueType.Unknown;

        public MathOperation Operations => MathOperation.None;

        public string FullString => string.Empty;

        /// <summary>
        /// The type check accepts only NoUnit targets, so no unit of a real family counts as
        /// convertible.
        /// </summary>
        public bool CanConvertTo(IUnitInfo toUnit) => toUnit is NoUnit;

        /// <summary>
        /// The value, including null, is returned unchanged only when the target is NoUnit; any
        /// other target gives null.
        /// </summary>
        public double? ConvertTo(double? value, IUnitInfo toUnit, string structure) => toUnit is NoUnit ? value : null;

        public bool ConvertTo(double? value, IQualitativeFamily toFamily, out IUnitInfo toUnit, string structure)
        {
            toUnit = null;
            return false;
        }

        public override string ToString() => Unit;

        private sealed class NoUnitFamily : IUnitFamily
        {
            public string Name => "No unit";

            public System.Guid Identity => System.Guid.Empty;

            public string InvCode => string.Empty;

            public string BaseUnitString => string.Empty;

            public ScaleDeclaration GetDeclaration() => null;

            public bool Unit(string unit, out IUnitInfo unitInfo)
            {
                // Null or empty text resolves to the shared no-unit instance; any other text fails
                // with unitInfo set to null.
                unitInfo = string.IsNullOrEmpty(unit) ? UnknownDataType : null;
                return unitInfo != null;
            }
        }
    }
}
