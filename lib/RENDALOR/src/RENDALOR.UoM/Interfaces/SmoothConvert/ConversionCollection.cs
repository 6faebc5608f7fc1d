using System.Collections.Generic;
using System.Linq;

namespace RENDALOR.UoM.Interfaces.SmoothConvert
{
    /// <summary>The preferred destinations, one per family.</summary>
    public class ConversionCollection : List<ConvertTo>
    {
        /// <summary>The destination for the family of <paramref name="fromUnit"/>; null when there is none.</summary>
        public ConvertTo Destination(IUnitInfo fromUnit)
        {
            return fromUnit == null ? null : this.FirstOrDefault(c => c.FromFamily == fromUnit.FamilyName);
        }
    }
}
