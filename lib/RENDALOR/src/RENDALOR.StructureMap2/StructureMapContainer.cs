using Lamar;

namespace RENDALOR.StructureMap2
{
    /// <summary>
    /// The program's one IoC container (a Lamar container; the name is from its StructureMap days).
    /// It starts empty; the services get in by <c>Container.Configure(registry)</c>, as
    /// Toolbox.General.Tools.ModuleScanner.LoadModules does with the Lamar ServiceRegistry classes
    /// it finds in the module assemblies.
    /// </summary>
    public static class StructureMapContainer
    {
        public static IContainer Container { get; } = new Container(new ServiceRegistry());
    }
}
