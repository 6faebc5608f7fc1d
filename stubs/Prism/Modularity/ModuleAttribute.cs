// Stands in for the Prism library (Prism.Modularity.ModuleAttribute), which NuGet does not serve here.
using System;

namespace Prism.Modularity
{
    /// <summary>
    /// Names a module class.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class ModuleAttribute : Attribute
    {
        public string ModuleName { get; set; }
    }
}
