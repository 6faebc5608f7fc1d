using System.Globalization;
using System.Resources;

namespace RENDALOR.Localization
{
    /// <summary>
    /// Look-ups of localized texts.
    /// </summary>
    public static class ResourceManagerExtensions
    {
        /// <summary>
        /// Returns the text of <paramref name="key"/> in the current UI culture, or the key itself when the resources lack it.
        /// </summary>
        public static string Translate(this ResourceManager resourceManager, string key)
        {
            return resourceManager.GetString(key, CultureInfo.CurrentUICulture) ?? key;
        }

        /// <summary>
        /// Translates <paramref name="key"/> and fills its placeholders with <paramref name="args"/>.
        /// </summary>
        public static string Format(this ResourceManager resourceManager, string key, params object[] args)
        {
            return string.Format(CultureInfo.CurrentCulture, resourceManager.Translate(key), args);
        }
    }
}
