namespace Toolbox.Infrastructure.Services
{
    /// <summary>
    /// The user's settings kept from one run of the program to the next, by key.
    /// </summary>
    public interface IToolboxSettingsService
    {
        /// <summary>
        /// The value kept under <paramref name="key"/>; when none is kept, a new <typeparamref name="T"/> for a type with a
        /// parameterless constructor (an empty list of recent searches), else the default of <typeparamref name="T"/>.
        /// </summary>
        T GetValue<T>(string key);

        void SetValue<T>(string key, T value);

        ToolboxSettings Settings { get; }
    }

    /// <summary>
    /// The settings of the program.
    /// </summary>
    public class ToolboxSettings
    {
        public GlobalSettings Global { get; } = new GlobalSettings();
    }

    /// <summary>
    /// The settings that hold for all modules.
    /// </summary>
    public class GlobalSettings
    {
        /// <summary>
        /// Gets or sets the directory that file dialogs start in.
        /// </summary>
        public string StartupDirectory { get; set; }
    }
}
