// Stands in for the Prism library (Prism.Mef.Modularity.ModuleExportAttribute), which NuGet does not serve here.
using System;
using System.ComponentModel.Composition;
using Prism.Modularity;

namespace Prism.Mef.Modularity
{
    /// <summary>
    /// Exports a module to MEF as <see cref="IModule"/>; its properties are the export's metadata
    /// (ModuleName, ModuleType, DependsOnModuleNames), which the shell reads to initialize the modules in order.
    /// </summary>
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class ModuleExportAttribute : ExportAttribute
    {
        public ModuleExportAttribute(Type moduleType)
            : base(typeof(IModule))
        {
            ModuleType = moduleType;
            ModuleName = moduleType.Name;
        }

        public string ModuleName { get; }

        public Type ModuleType { get; }

        public string[] DependsOnModuleNames { get; set; }
    }
}
