using RENDALOR.StructureMap2;
using RENDALOR.UoM.Interfaces;
using Toolbox.General.Helper;

namespace Toolbox.Tests.General
{
    /// <summary>
    /// The unit families as the program's start registers them in its container, where Toolbox.General takes them from
    /// (UnitOperations.FamilyGroup).
    /// </summary>
    internal static class TestUnits
    {
        /// <summary>
        /// Starts the program only when no IFamilyGroup is registered yet. Test classes sharing the
        /// container therefore do not start it twice.
        /// </summary>
        static TestUnits()
        {
            if (StructureMapContainer.Container.TryGetInstance<IFamilyGroup>() == null)
            {
                TheProgram.Start();
            }
        }

        public static IFamilyGroup Group => UnitOperations.FamilyGroup;

        public static IUnitInfo Unit(string unit) => Group.Unit(unit);
    }
}
