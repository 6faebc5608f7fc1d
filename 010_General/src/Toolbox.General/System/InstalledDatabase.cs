/*
 * Keeps the database connections registered on the machine in a shared text file under the common
 * application data folder, one per line. Each line is prefixed with "portable:" for a folder or
 * "existingListener:" for a host and port. ToEncodedLine and the Register methods build that
 * format, and LineToExpanded parses it back. The static constructor takes the configured database
 * from a per-user registry value when one is set, and otherwise from the last entry in the file.
 * InstalledDatabasesList is read once when the type initialises, and registering writes only to
 * the file.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;

namespace Toolbox.General.System
{
    public static class InstalledDatabases
    {
        /// <summary>
        /// The currently configured database
        /// There is not a method to set currently configured database
        /// The currently configured database can only
        /// be changed by the QSAR Toolbox app.
        /// </summary>
        public static (string server, bool portable) ConfiguredDatabase;

        public static string ToDisplayString((string server, bool portable) installedDb)
        {
            return installedDb.server;
        }

        /// <summary>
        /// Produces the form LineToExpanded accepts; for example, ("C:\Db", true) becomes
        /// "portable:C:\Db".
        /// </summary>
        public static string ToEncodedLine((string server, bool portable) installedDb)
        {
            return (installedDb.portable ? "portable:" : "existingListener:") + installedDb.server;
        }

        private static (string server, bool portable) LineToExpanded(string line)
        {
            // The prefix check ignores case, and any other prefix throws, so one malformed line
            // makes the whole file read fail.
            bool portable = line.StartsWith("portable:", StringComparison.InvariantCultureIgnoreCase);
            if (!portable && !line.StartsWith("existingListener:", StringComparison.InvariantCultureIgnoreCase))
            {
                throw new Exception($"Not expected exception in InstalledDatabase register! Expecting to start with {"existingListener:"} or {"portable:"}, but got: {line}");
            }
            // Removes every occurrence of the prefix, ignoring case. Portable folders also lose
            // trailing directory separators, so "portable:C:\Db\" gives ("C:\Db", true) on
            // Windows, while "existingListener:localhost:5432" gives ("localhost:5432", false).
            string item1 = line.Replace(portable ? "portable:" : "existingListener:", "", StringComparison.InvariantCultureIgnoreCase);
            return (portable ? item1.TrimEnd(Path.DirectorySeparatorChar) : item1, portable);
        }

        private static List<(string server, bool portable)> ReadInstalledDatabasesList()
        {
            string appData = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "QSAR Toolbox", "4.8");
            Directory.CreateDirectory(appData);
            string installedDatabases = appData + Path.DirectorySeparatorChar + "InstalledDatabases";

            if (File.Exists(installedDatabases))
            {
                // Blank or whitespace-only lines are skipped, which absorbs the leading newline
                // that RegisterInstalledDatabase writes into a fresh file.
                return File.ReadAllLines(installedDatabases).Where(line => !string.IsNullOrEmpty(line.Trim())).Select(LineToExpanded).ToList();
            }

            return new List<(string server, bool portable)>();
        }

        public static List<(string server, bool portable)> InstalledDatabasesList { get; set; }
            = ReadInstalledDatabasesList();

        static InstalledDatabases()
        {
            RegistryKey key = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry64);

            key = key.OpenSubKey(@"Software\QSAR Toolbox\QSAR Toolbox 4.8");
            string databaseConnection = null;
            if (key != null)
            {
                // The registry value uses the same prefixed format as the file lines and takes
                // priority over the file.
                databaseConnection = key.GetValue("SelectedDatabase", databaseConnection) as string;
                if (!string.IsNullOrEmpty(databaseConnection))
                {
                    ConfiguredDatabase = LineToExpanded(databaseConnection);
                    return;
                }
            }
                    
            // Static field initializers run before this constructor body, so the list is already
            // loaded here; with an empty or missing file, LastOrDefault yields (null, false).
            ConfiguredDatabase = InstalledDatabasesList.LastOrDefault();
        }

        public static void CreateForEveryone(string filename)
        {
            using (File.Create(filename))
            {
                //To enable all users on client computer to modify the file, specifying as follows:
                DirectoryInfo dInfo = new DirectoryInfo(filename);
                DirectorySecurity dirSecurity = dInfo.GetAccessControl();
                // Grants the built-in Users group full control on the newly created file while the
                // create handle is still open, so other accounts on the machine can append later
                // registrations.
                dirSecurity.AddAccessRule(new FileSystemAccessRule(new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null), 
                          FileSystemRights.FullControl, InheritanceFlags.ObjectInherit | InheritanceFlags.ContainerInherit,
                                     PropagationFlags.NoPropagateInherit, AccessControlType.Allow));
                dInfo.SetAccessControl(dirSecurity);
            }
        }
    
        public static void RegisterInstalledDatabaseExistingListener(string port, string host = "localhost")
        {
            // Produces "existingListener:host:port"; for example, port "5432" with the default
            // host gives "existingListener:localhost:5432".
            RegisterInstalledDatabase("existingListener:" + host +":"+ port);
        }

        public static void RegisterInstalledDatabasePortable(string folder)
        {
            RegisterInstalledDatabase("portable:" + folder);
        }

        public static void RegisterInstalledDatabase(string database)
        {
            string appData = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "QSAR Toolbox", "4.8");
            Directory.CreateDirectory(appData);
            string installedDatabasesFile = appData + Path.DirectorySeparatorChar + "InstalledDatabases";
            if (!File.Exists(installedDatabasesFile))
            {
                CreateForEveryone(installedDatabasesFile);
            }

            // A separator is added only when the file does not already end in a newline, so
            // entries never run together on one line; a fresh empty file therefore starts with a
            // blank line.
            if (File.ReadAllText(installedDatabasesFile).EndsWith(Environment.NewLine))
                File.AppendAllText(installedDatabasesFile, database);
            else
                File.AppendAllText(installedDatabasesFile, Environment.NewLine+database);
        }

    }
}
