using System;
using System.ComponentModel.Composition;
using System.IO;
using Newtonsoft.Json.Linq;
using Toolbox.Infrastructure.Services;

namespace Toolbox.App.Services
{
    /// <summary>
    /// The user's settings, kept by key in a JSON file of the user's application data, so that they last from one run to the next.
    /// </summary>
    [Export(typeof(IToolboxSettingsService))]
    public class ToolboxSettingsService : IToolboxSettingsService
    {
        private static readonly string SettingsFile = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Toolbox", "settings.json");

        private readonly JObject _values;

        public ToolboxSettingsService()
        {
            _values = File.Exists(SettingsFile)
                ? JObject.Parse(File.ReadAllText(SettingsFile))
                : new JObject
                {
                    // how many recent searches the search dialogs offer again
                    ["General_Limits_Recent_CASNumbers_MaxCount"] = 10,
                    ["General_Limits_Recent_SearchedChemicalNames_MaxCount"] = 10
                };
            Settings.Global.StartupDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        }

        public ToolboxSettings Settings { get; } = new ToolboxSettings();

        public T GetValue<T>(string key)
        {
            if (_values.TryGetValue(key, out var value))
            {
                return value.ToObject<T>();
            }

            return typeof(T).GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance<T>() : default;
        }

        public void SetValue<T>(string key, T value)
        {
            _values[key] = value == null ? JValue.CreateNull() : JToken.FromObject(value);
            Directory.CreateDirectory(Path.GetDirectoryName(SettingsFile));
            File.WriteAllText(SettingsFile, _values.ToString());
        }
    }
}
