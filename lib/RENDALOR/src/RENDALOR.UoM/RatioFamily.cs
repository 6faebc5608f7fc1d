/*
 * Keeps the units of a ratio family, each defined by a factor and a MathOperation, and converts
 * between them through the base unit. ToBase reverts the unit's operation and then multiplies by
 * the factor; FromBase divides by the target's factor and then applies the target's operation.
 * MolarFamily reuses the same two steps to reach its gram scale.
 */
using System;
using System.Collections.Generic;
using RENDALOR.UoM.Interfaces;
using RENDALOR.UoM.Interfaces.Operations;
using RENDALOR.UoM.Interfaces.ScaleDeclarations;

namespace RENDALOR.UoM
{
    /// <summary>Units converted by factors: a value times its unit's factor is the value in the base unit.</summary>
    public class RatioFamily : UnitFamily, IRatioFamily
    {
        private readonly List<UnitInfo> _units = new List<UnitInfo>();
        private readonly string _baseUnit;

        internal RatioFamily(string name, Guid identity, string invCode, string groupName, string baseUnit)
            : base(name, identity, invCode, groupName)
        {
            _baseUnit = baseUnit;
        }

        public override string BaseUnitString => _baseUnit;

        internal override IEnumerable<UnitInfo> AllUnits => _units;

        public IReadOnlyList<IUnitInfo> Units => _units;

        internal void AddUnit(string unit, string name, double factor, MathOperation operation)
        {
            // Units enter only through this method; the base unit named by _baseUnit is not added
            // automatically.
            _units.Add(new UnitInfo(this, unit, name, factor, operation, DataValueType.BiunivocalSubSet));
        }

        public override ScaleDeclaration GetDeclaration()
        {
            return new RatioScaleDeclaration { Name = Name, FamilyGroup = GroupName, Identity = Identity, BaseUnit = _baseUnit };
        }

        /// <summary>
        /// Returns null when the target is not a unit of this same family. Cross-family conversions
        /// are left to subclasses such as MolarFamily.
        /// </summary>
        internal override double? Convert(UnitInfo from, double value, IUnitInfo to)
        {
            if (to is not UnitInfo toUnit || !Equals(toUnit.Family))
            {
                return null;
            }
            // Example: 2 in a unit of factor 1000 gives 2000 in base, which is 2 in another unit
            // of factor 1000. A Log unit of factor 1 holding 3 gives 10^3 = 1000 in base.
            return FromBase(toUnit, ToBase(from, value));
        }

        /// <summary>The value in the base unit.</summary>
        internal static double ToBase(UnitInfo unit, double value) => MathOperationClass.Revert(unit.Operations, value) * unit.Factor;

        /// <summary>The value in <paramref name="unit"/> from the value in the base unit.</summary>
        internal static double FromBase(UnitInfo unit, double value) => MathOperationClass.Apply(unit.Operations, value / unit.Factor);
    }
}
