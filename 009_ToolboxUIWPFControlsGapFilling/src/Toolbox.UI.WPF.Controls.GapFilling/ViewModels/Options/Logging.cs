using System.Diagnostics;

namespace Toolbox.UI.WPF.Controls.GapFilling.ViewModels.Options
{
    public enum EnLogMessageType
    {
        Information,
        Warning,
        Error
    }

    public enum EnLogEvent
    {
        GapFilling
    }

    public enum EnLogTarget
    {
        GapFillingLogFile
    }

    /// <summary>
    /// Writes the messages of the gap filling tool to the trace.
    /// </summary>
    public static class Logger
    {
        public const string DefaultNamespace = "Toolbox.GapFilling";

        public static void LogToAll(string message, string source, EnLogMessageType type, EnLogEvent logEvent, EnLogTarget target)
        {
            // Null or empty messages are dropped without writing anything to the trace.
            if (!string.IsNullOrEmpty(message))
            {
                // Example line: "Warning [GapFilling/GapFillingLogFile] Loader: text".
                Trace.WriteLine($"{type} [{logEvent}/{target}] {source}: {message}");
            }
        }
    }

    /// <summary>
    /// The namespaces the log messages are written under.
    /// </summary>
    public static class LogManager
    {
        public static string CurrentNamespace { get; private set; } = Logger.DefaultNamespace;

        public static void LoadLoggerNamespace(string name) => CurrentNamespace = name;
    }
}
