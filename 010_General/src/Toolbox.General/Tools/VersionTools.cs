/*
 * Converts between Version and text: null or empty text becomes 1.0, and text that does not parse
 * gives null, so "2.5.1" yields 2.5.1 while "abc" yields null.
 */
using System;

namespace Toolbox.General.Tools
{
    public static class VersionTools
    {
        public static string VersionToText(Version version)
        {
            return version.ToString();
        }

        public static Version TextToVersion(string versionText)
        {
            if (string.IsNullOrEmpty(versionText))
            {
                return new Version(1, 0);
            }
            Version.TryParse(versionText, out var version);
            return version;
        }
    }
}
