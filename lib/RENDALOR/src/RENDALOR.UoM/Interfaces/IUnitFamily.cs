using RENDALOR.UoM.Interfaces.ScaleDeclarations;

namespace RENDALOR.UoM.Interfaces
{
    /// <summary>A family of units that convert into each other.</summary>
    public interface IUnitFamily
    {
        string Name { get; }

        /// <summary>Gets the guid of the family.</summary>
        System.Guid Identity { get; }

        /// <summary>Gets the inventory code of the family.</summary>
        string InvCode { get; }

        string BaseUnitString { get; }

        ScaleDeclaration GetDeclaration();

        /// <summary>Finds a unit of the family by its text or its name ("h" or "Hours").</summary>
        bool Unit(string unit, out IUnitInfo unitInfo);
    }
}
