/*
 * Splits text such as "12 mg" into a number and a unit: the longest leading prefix that parses as
 * a double becomes the value, and any remainder is resolved through an IFamilyGroup fetched once
 * from the StructureMap container.
 */
using System;
using RENDALOR.StructureMap2;
using RENDALOR.UoM.Interfaces;

namespace Toolbox.General.Helper
{
    /// <summary>Provides basic operations with units of measure.</summary>
    public static class UnitOperations
    {
        private static IFamilyGroup? _familyGroup;
        public static IFamilyGroup FamilyGroup => _familyGroup ??= StructureMapContainer.Container.GetInstance<IFamilyGroup>();


        public static IUnitInfo? TryParse(string expr)
        {
            if (TryParse(expr, out _, out IUnitInfo? result))
            {
                return result;
            }
            return null;
        }

        public static bool TryParse(string expr, out double? value, out IUnitInfo unit)
        {
            value = null;
            unit = NoUnit.UnknownDataType;
            expr = expr.Trim();
            bool isValue = false;
            bool isUnit = false;
            int positionOfUnit = 0;
            // Every prefix length is tried and the last success wins; for "12 mg" the prefixes
            // "1", "12" and "12 " parse, so positionOfUnit ends at 3.
            for (int i = 1; i <= expr.Length; i++)
            {
                if (double.TryParse(expr.Substring(0, i), out _))
                {
                    positionOfUnit = i;
                    isValue = true;
                }
            }
            if (isValue)
            {
                value = double.Parse(expr.Substring(0, positionOfUnit));
            }
            // A bare number keeps the UnknownDataType unit, and text with no numeric prefix is
            // looked up whole.
            if (positionOfUnit < expr.Length)
            {
                string unitString = expr.Substring(positionOfUnit);
                unit = UnitOperations.FamilyGroup.Unit(unitString);
                isUnit = true;
            }
            return isValue | isUnit;
        }
    }
}
