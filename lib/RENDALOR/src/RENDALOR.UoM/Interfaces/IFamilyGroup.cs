using System;

namespace RENDALOR.UoM.Interfaces
{
    /// <summary>All unit families, looked up by name, guid and inventory code.</summary>
    public interface IFamilyGroup
    {
        /// <summary>Gets the family of time units.</summary>
        IUnitFamily Time { get; }

        /// <summary>Reads a unit text or a <see cref="IUnitInfo.FullString"/>; <see cref="NoUnit.UnknownDataType"/> when unknown.</summary>
        IUnitInfo Unit(string unit);

        /// <summary>The unit of the named family; <see cref="NoUnit.UnknownDataType"/> when unknown.</summary>
        IUnitInfo Unit(string family, string unit);

        IUnitFamily FamilyByName(string name);

        IUnitFamily FamilyByGuid(Guid identity);

        IUnitFamily FamilyByInvCode(string invCode);
    }
}
