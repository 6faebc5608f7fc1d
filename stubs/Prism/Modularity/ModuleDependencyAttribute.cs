// Stands in for the Prism library (Prism.Modularity.ModuleDependencyAttribute), which NuGet does not serve here.
using System;

namespace Prism.Modularity
{
    /// <summary>
    /// Names a module that must be initialized before the marked one.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class ModuleDependencyAttribute : Attribute
    {
        public ModuleDependencyAttribute(string moduleName)
        {
            ModuleName = moduleName;
        }

        public string ModuleName { get; }
    }
}
