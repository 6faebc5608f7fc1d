using System;
using System.Configuration;
using System.IO;
using System.Reflection;

namespace Toolbox.Infrastructure
{
    public static class ToolboxDirectories
    {
        public static string GetRootDir()
        {
            // This is the startup executable's folder, not necessarily the folder of this library.
            return Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
        }

        public static string GetNonNetRootDir()
        {
            DirectoryInfo root = new DirectoryInfo(GetRootDir());

            // A target-framework output folder such as "bin\net48" becomes "bin". Any folder whose
            // name starts with "net" matches this test.
            if (root.Name.StartsWith("net"))
                root = root.Parent;

            return root.FullName;
        }

        /// <summary>
        /// Get the relative path for a given sub-directory to the root directory
        /// of this process
        /// </summary>
        /// <param name="relPath">The relative path</param>
        /// <param name="netFolder">True, if this request applies to assemblies that are loaded into the process and False, if it applies for console apps etc.</param>
        /// <returns>The path</returns>
        public static string GetRelativeDir(string relPath, bool netFolder)
        {
            return Path.Combine(netFolder ? GetRootDir() : GetNonNetRootDir(), relPath);
        }

        /// <summary>
        /// Addins folder of this process
        /// </summary>
        public static string GetPluginsDir()
        {
            // Plugins are looked up beside the framework folder, not inside it.
            return GetRelativeDir("Addins", false);
        }

        public static string GetExamplesDir()
        {
            // Returns null when the key is missing from the configuration file.
            return ConfigurationManager.AppSettings["ExampleFolder"];
        }
    }
}
