using System;
using System.Collections.Generic;
using System.Linq;
using Prism.Modularity;

namespace Toolbox.App
{
    /// <summary>
    /// The order in which the bootstrapper initializes the modules exported with [ModuleExport]: each module after
    /// the modules its DependsOnModuleNames name, otherwise in the order of the catalog. Kept free of WPF.
    /// </summary>
    public static class ModuleOrder
    {
        /// <summary>
        /// The modules in the order of initialization. A module whose dependency is missing, or cannot be initialized
        /// itself, is left out, and a line saying so is added to <paramref name="problems"/> for the user.
        /// </summary>
        /// <param name="modules">The module exports with their metadata (ModuleName, DependsOnModuleNames).</param>
        /// <param name="problems">Receives one line for each module left out.</param>
        public static IReadOnlyList<Lazy<IModule, IDictionary<string, object>>> Sort(
            IEnumerable<Lazy<IModule, IDictionary<string, object>>> modules, ICollection<string> problems)
        {
            var catalogOrder = modules.ToList();
            var byName = catalogOrder.ToDictionary(NameOf);
            var placed = new Dictionary<string, bool>();
            var ordered = new List<Lazy<IModule, IDictionary<string, object>>>();

            foreach (var module in catalogOrder)
            {
                Place(NameOf(module));
            }

            return ordered;

            // true when the module is (now) in the order; a module met again while its dependencies are placed
            // depends on itself through them and cannot be initialized
            bool Place(string name)
            {
                if (placed.TryGetValue(name, out bool done))
                {
                    return done;
                }

                placed[name] = false;
                foreach (var dependency in DependenciesOf(byName[name]))
                {
                    if (!byName.ContainsKey(dependency))
                    {
                        problems.Add($"The module {name} is not loaded: the module {dependency} it depends on is missing.");
                        return false;
                    }
                    if (!Place(dependency))
                    {
                        problems.Add($"The module {name} is not loaded: the module {dependency} it depends on could not be loaded.");
                        return false;
                    }
                }

                placed[name] = true;
                ordered.Add(byName[name]);
                return true;
            }
        }

        public static string NameOf(Lazy<IModule, IDictionary<string, object>> module)
        {
            return (string)module.Metadata["ModuleName"];
        }

        private static IEnumerable<string> DependenciesOf(Lazy<IModule, IDictionary<string, object>> module)
        {
            return module.Metadata.TryGetValue("DependsOnModuleNames", out object names) && names is string[] dependencies
                ? dependencies
                : Enumerable.Empty<string>();
        }
    }
}
