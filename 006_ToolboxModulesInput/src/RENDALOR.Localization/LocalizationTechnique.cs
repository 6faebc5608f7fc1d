using System;
using System.Resources;
using System.Windows.Controls;

namespace RENDALOR.Localization
{
    /// <summary>
    /// Builds controls whose texts come from the resources.
    /// </summary>
    public static class LocalizationTechnique
    {
        /// <summary>
        /// The menu item made by <paramref name="create"/>, headed with the text of <paramref name="key"/>.
        /// </summary>
        public static MenuItem CreateDynamicMenuItem(Func<MenuItem> create, string key, ResourceManager resourceManager)
        {
            var item = create();
            item.Header = resourceManager.Translate(key);
            return item;
        }
    }
}
