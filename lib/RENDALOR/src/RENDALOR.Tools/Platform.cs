using System.Diagnostics;

namespace RENDALOR.Tools
{
    /// <summary>
    /// Hands things over to the operating system.
    /// </summary>
    public static class Platform
    {
        /// <summary>
        /// Opens the address in the user's web browser.
        /// </summary>
        public static void OpenUrl(string url)
        {
            Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
        }
    }
}
