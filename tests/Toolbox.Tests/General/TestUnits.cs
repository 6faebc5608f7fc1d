using Lamar;
using RENDALOR.StructureMap2;
using RENDALOR.UoM;
using RENDALOR.UoM.Interfaces;
using Toolbox.General.Helper;

namespace Toolbox.Tests.General
{
    /// <summary>
    /// Registers the unit families in the program's container, where 010 takes them from
    /// (UnitOperations.FamilyGroup).
    /// </summary>
    internal static class TestUnits
    {
        static TestUnits()
        {
            var registry = new ServiceRegistry();
            registry.For<IFamilyGroup>().Use(FamilyGroup.Default);
            StructureMapContainer.Container.Configure(registry);
        }

        public static IFamilyGroup Group => UnitOperations.FamilyGroup;

        public static IUnitInfo Unit(string unit) => Group.Unit(unit);
    }
}
