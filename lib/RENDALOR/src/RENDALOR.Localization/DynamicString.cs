using System.Resources;

namespace RENDALOR.Localization
{
    /// <summary>
    /// A text given by a resource key; <see cref="DisplayText"/> looks the key up each time it is read,
    /// so it follows the current UI culture. A plain text (cast from string) has no resource manager and shows as it is.
    /// </summary>
    public class DynamicString
    {
        private readonly ResourceManager resourceManager;

        public DynamicString(string key, ResourceManager resourceManager)
        {
            Key = key;
            this.resourceManager = resourceManager;
        }

        /// <summary>
        /// Gets the resource key (or the plain text).
        /// </summary>
        public string Key { get; }

        /// <summary>
        /// Gets the text to show.
        /// </summary>
        public string DisplayText
        {
            get { return this.resourceManager == null ? Key : this.resourceManager.Translate(Key); }
        }

        public static implicit operator DynamicString(string text)
        {
            return new DynamicString(text, null);
        }

        public override string ToString()
        {
            return DisplayText;
        }
    }
}
