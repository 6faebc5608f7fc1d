/*
 * Loads module implementations into a Lamar container by scanning assemblies that carry the module
 * assembly attribute. It then checks that each declared module type has an allowed number of
 * registered implementations. For every module with at least one implementation, the public
 * methods marked with ToolboxServiceAttribute are invoked on the resolved instance. Any failure
 * goes to the optional logger and is rethrown, which stops loading of the remaining modules. Each
 * call appends its elapsed time to the static loadTimes list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using Lamar;
using Lamar.Scanning.Conventions;
using Microsoft.Extensions.DependencyInjection;
using Toolbox.General.Attributes;
using Toolbox.General.System;

namespace Toolbox.General.Tools
{
    public class ModuleScanner
    {
        public static List<string> loadTimes = new List<string>();
        public static void LoadModules<T>(IContainer container, IReadOnlyList<string> folderPaths = null, Action<string> logErrors = null,
            IEnumerable<Type> exclude = null) where T : ToolboxModuleAttribute
        {
            Stopwatch watch = Stopwatch.StartNew();
            IEnumerable<Type> declaredModulesAttributes = DeclaredModules.GetDeclaredModules<T>();
            
            if (folderPaths != null)
            {
                // Shared across folders, so an assembly name already scanned from an earlier
                // folder is skipped in later ones and the first folder listed wins.
                HashSet<string> alreadyScanned = new HashSet<string>();
                foreach (string folderPath in folderPaths)
                {
                    ScanAssemblies(container, alreadyScanned, folderPath, logErrors);
                }
            }
            else
            {
                // With no folder list, a single scan runs with a null folder and its own empty
                // set.
                ScanAssemblies(container, new HashSet<string>(), null, logErrors);
            }
            
            foreach (Type module in declaredModulesAttributes)
            {
                try
                {
                    if (exclude != null)
                    {
                        if (exclude.Contains(module))
                        {
                            continue;
                        }
                    }
                    
                    List<Lamar.Diagnostics.InstanceRef> instances = container.Model.For(module).Instances.ToList();
                    // First throws when the module type lacks the attribute T, and that error is
                    // logged and rethrown like any other.
                    T attribute = module.GetCustomAttributes<T>().First();

                    // IToolboxUnitsModule is exempt from the count check and loads with whatever
                    // number of implementations it has.
                    if (!attribute.Satisfies(instances.Count) && module != typeof(IToolboxUnitsModule))
                    {
                        throw new ToolboxModuleInitExeption($"Error loading module: {attribute.ModuleName}, {instances.Count} found instances while expected {attribute.ExpectedImplementations} ");
                    }

                    if (instances.Any())
                    {
                        IEnumerable<MethodInfo> methods =
                            module.GetMethods().Where(x => x.GetCustomAttributes<ToolboxServiceAttribute>().Any());
                        MethodInfo[] getMethods = methods as MethodInfo[] ?? methods.ToArray();
                        if (getMethods.Any())
                        {
                            // Resolved once and shared by all of the module's service methods;
                            // they are invoked with no arguments, so each must be parameterless.
                            IToolboxModule moduleInstance = container.GetInstance(module) as IToolboxModule;
                            foreach (MethodInfo methodInfo in getMethods)
                            {
                                methodInfo.Invoke(moduleInstance, null);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // Logged before rethrowing, so the caller still receives the original
                    // exception and the loop ends at the first failing module.
                    logErrors?.Invoke(e.Message);
                    throw;
                }
            }

            watch.Stop();
            loadTimes.Add($"ModuleScanner: {watch.Elapsed} ");
        }

        private static void ScanAssemblies(IContainer container, ISet<string> alreadyScanned, string folderPath, Action<string> logErrors)
        {
            // A fresh registry for each folder; Configure merges its registrations into the
            // existing container rather than replacing earlier ones.
            ServiceRegistry registry = new ServiceRegistry();
            registry.Scan(scan =>
            {
                foreach(var assembly in ModuleScanHelper.ScanDirectory(scan, folderPath,
                filter: assembly =>
                {
                    string assemblyName = assembly.GetName().Name;
                    // Rejects assemblies whose name is already in the set and otherwise keeps only
                    // those marked with AssemblyToolboxModuleAttribute.
                    if (alreadyScanned.Contains(assemblyName))
                    {
                       return false;
                    }
                    
                    return assembly.GetCustomAttributes(typeof(AssemblyToolboxModuleAttribute), false).Any();
                }, logErrors: logErrors))
                {
                    // Names are recorded as the scan helper returns accepted assemblies, so they
                    // feed the filter for later folders.
                    alreadyScanned.Add(assembly.GetName().Name);
                }
            });
            container.Configure(registry);
        }
    }
}
