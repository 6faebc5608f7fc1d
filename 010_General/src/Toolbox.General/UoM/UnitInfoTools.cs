/*
 * Small helpers for data value types and unit families.
 */
using RENDALOR.UoM.Interfaces;
using System.Linq;

namespace Toolbox.General.UoM
{
    public static class UnitInfoTools
    {
        public static DataValueType ConvertToKnownValueType(this DataValueType valueType) =>
            valueType == DataValueType.Unknown ? DataValueType.Constant : valueType;

        /// <summary>
        /// Returns null for a null family or when no unit has a non-empty Unit string; otherwise it
        /// returns the first such unit in order.
        /// </summary>
        public static IUnitInfo GetValidForSerializationUnit(IQualitativeFamily unitFamily) =>
            unitFamily?.Units.FirstOrDefault(u => !string.IsNullOrEmpty(u.Unit));
    }
}
