/*
 * Loads the DLLs of one folder and hands each one that passes the filter to a Lamar assembly
 * scanner. It then asks the scanner to look for registries and returns the assemblies it added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Lamar.Scanning.Conventions;
using System.IO;

namespace Toolbox.General.Tools
{
    public class ModuleScanHelper
    {
        public static HashSet<Assembly> ScanDirectory(IAssemblyScanner scanner,
            string folderPath = null, Predicate<Assembly> filter = null, Action<string> logErrors = null)
        {
            var addedAssemblies = new HashSet<Assembly>();

            // Without folderPath, the folder of the executing assembly is used. Only files
            // directly in that folder are listed, not subfolders.
            var files = Directory.GetFiles(folderPath ?? Path.GetDirectoryName(Assembly.GetExecutingAssembly()
                .Location));
            // The suffix checks are case-sensitive, so a file ending in ".DLL" is skipped.
            foreach (var file in files.Where(file =>file.EndsWith(".dll") && !file.EndsWith(".resources.dll")
                                                                          && !file.EndsWith("libinchi.dll")))
            {
                try
                {
                    // The assembly is loaded before the filter runs, so a rejected assembly stays
                    // loaded in the process.
                    var assembly = Assembly.LoadFrom(file);

                    if (filter == null || filter(assembly))
                    {
                        scanner.Assembly(assembly);

                        addedAssemblies.Add(assembly);
                    }
                }
                catch (Exception exception)
                {
                    // A file that fails to load or scan is skipped and the loop goes on; with no
                    // logErrors, the failure is dropped silently.
                    logErrors?.Invoke(exception.Message);
                }
            }

            scanner.LookForRegistries();

            return addedAssemblies;
        }
    }
}
