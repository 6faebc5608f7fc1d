using System;
using RENDALOR.UoM.Interfaces;

namespace RENDALOR.UoM
{
    /// <summary>
    /// A ratio family of amounts of substance (mol/L) whose values convert to its gram scale (g/L)
    /// with the molecular weight: base value times molecular weight is the gram scale's base value.
    /// </summary>
    public class MolarFamily : RatioFamily, IConvertToGramScaleOverrideMolW
    {
        internal MolarFamily(string name, Guid identity, string invCode, string groupName, string baseUnit)
            : base(name, identity, invCode, groupName, baseUnit)
        {
        }

        /// <summary>Gets or sets the family of the same amounts in grams.</summary>
        internal RatioFamily GramScale { get; set; }

        public bool ConvertToWithOverrideMolWeight(IUnitInfo fromUnit, double? value, IUnitInfo toUnit, out double? result, double molWeight)
        {
            result = null;
            if (!value.HasValue || fromUnit is not UnitInfo from || !Equals(from.Family) || toUnit is not UnitInfo to)
            {
                return false;
            }
            if (Equals(to.Family))
            {
                result = Convert(from, value.Value, to);
            }
            else if (GramScale != null && GramScale.Equals(to.Family))
            {
                result = FromBase(to, ToBase(from, value.Value) * molWeight);
            }
            return result.HasValue;
        }
    }
}
