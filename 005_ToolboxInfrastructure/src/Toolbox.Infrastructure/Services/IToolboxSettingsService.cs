namespace Toolbox.Infrastructure.Services
{
    /// <summary>
    /// The user's settings kept from one run of the program to the next, by key
    /// </summary>
    public interface IToolboxSettingsService
    {
        /// <summary>
        /// The value kept under <paramref name="key"/>; the default of <typeparamref name="T"/> when none is kept
        /// </summary>
        T GetValue<T>(string key);

        void SetValue<T>(string key, T value);

        ToolboxSettings Settings { get; }
    }

    /// <summary>
    /// The settings of the program
    /// </summary>
    public class ToolboxSettings
    {
        public GlobalSettings Global { get; } = new GlobalSettings();
    }

    /// <summary>
    /// The settings that hold for all modules
    /// </summary>
    public class GlobalSettings
    {
        /// <summary>
        /// The directory that file dialogs start in
        /// </summary>
        public string StartupDirectory { get; set; }
    }
}
