using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.UoM.Interfaces;
using RENDALOR.UoM.Interfaces.ScaleDeclarations;

namespace RENDALOR.UoM
{
    /// <summary>Base of the families of a <see cref="FamilyGroup"/>; two families are equal when their guids are.</summary>
    public abstract class UnitFamily : IUnitFamily
    {
        protected UnitFamily(string name, Guid identity, string invCode, string groupName)
        {
            Name = name;
            Identity = identity;
            InvCode = invCode;
            GroupName = groupName;
        }

        public string Name { get; }

        public Guid Identity { get; }

        public string InvCode { get; }

        /// <summary>Gets the name of the family group, for the declaration.</summary>
        protected string GroupName { get; }

        public abstract string BaseUnitString { get; }

        /// <summary>Gets all units of the family.</summary>
        internal abstract IEnumerable<UnitInfo> AllUnits { get; }

        public abstract ScaleDeclaration GetDeclaration();

        public bool Unit(string unit, out IUnitInfo unitInfo)
        {
            unit ??= string.Empty;
            unitInfo = AllUnits.FirstOrDefault(u => u.Unit == unit) ?? AllUnits.FirstOrDefault(u => u.Name == unit);
            return unitInfo != null;
        }

        internal virtual bool CanConvert(UnitInfo from, IUnitInfo to) => to != null && Equals(to.Family);

        /// <summary>Converts a value between units; null when it cannot.</summary>
        internal virtual double? Convert(UnitInfo from, double value, IUnitInfo to) => from.Equals(to) ? value : null;

        /// <summary>Finds the label of <paramref name="toFamily"/> that <paramref name="from"/> maps to.</summary>
        internal virtual bool ConvertTo(UnitInfo from, IQualitativeFamily toFamily, out IUnitInfo toUnit)
        {
            toUnit = null;
            return false;
        }

        public override bool Equals(object obj) => obj is UnitFamily other && other.Identity == Identity;

        public override int GetHashCode() => Identity.GetHashCode();

        public override string ToString() => Name;
    }
}
