using System.Collections.Generic;
using Toolbox.UI.WPF.Controls.Wizard.Wizards;

namespace Toolbox.UI.WPF.Controls.Wizard.LayoutCache
{
    /// <summary>
    /// Keeps the layouts the user edited in wizards, by key, so that the next wizard on the same thing starts from them.
    /// </summary>
    public class WizardLayoutCache
    {
        private readonly Dictionary<string, BaseLayoutCacheResult> _items = new Dictionary<string, BaseLayoutCacheResult>();

        /// <summary>
        /// Keeps the item, in place of the one with the same key.
        /// </summary>
        public void Cache(BaseLayoutCacheResult item)
        {
            lock (_items)
            {
                _items[item.Key] = item;
            }
        }

        /// <summary>
        /// The item kept under the key, or null.
        /// </summary>
        public BaseLayoutCacheResult GetFromCache(string key)
        {
            lock (_items)
            {
                return _items.TryGetValue(key, out var item) ? item : null;
            }
        }
    }
}
