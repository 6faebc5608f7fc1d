/*
 * Registers keyboard shortcuts on the shell, either for the whole window or for one ribbon tab.
 * Shortcuts without a tab are registered once and stay. Tab shortcuts are remembered and
 * registered only while their tab is selected. The selected tab starts as the ribbon's current tab
 * and is kept up to date by the tab-changed event, which swaps the old tab's bindings for the new
 * tab's.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows.Input;
using Prism.Events;
using Toolbox.Infrastructure;
using Toolbox.Infrastructure.Events;
using Toolbox.Infrastructure.Ribbon;
using Toolbox.Infrastructure.Services;

namespace Toolbox.App.Services
{
    /// <summary>
    /// Keyboard shortcuts of the shell window. A shortcut registered for a ribbon tab works while that tab is selected.
    /// </summary>
    [Export(typeof(IKeyboardShortcutsService))]
    public class KeyboardShortcutsService : IKeyboardShortcutsService
    {
        private readonly IShell shell;
        /// <summary>
        /// Only tab-bound bindings are kept here, because window-wide ones never need to be
        /// swapped.
        /// </summary>
        private readonly List<(KeyBinding Binding, IRibbonTab Tab)> tabShortcuts = new List<(KeyBinding, IRibbonTab)>();
        /// <summary>
        /// The tab whose shortcuts are registered on the shell at present.
        /// </summary>
        private IRibbonTab selectedTab;

        [ImportingConstructor]
        public KeyboardShortcutsService(IShell shell, IModuleIntegrationService moduleIntegrationService, IEventAggregator eventAggregator)
        {
            this.shell = shell;
            this.selectedTab = moduleIntegrationService.Ribbon.SelectedTab;
            // Without this subscription the tab shortcuts would stay bound to whichever tab was
            // selected at construction.
            eventAggregator.GetEvent<RibbonSelectedTabChangedEvent>().Subscribe(OnSelectedTabChanged);
        }

        public void RegisterShortcut(ICommand command, Key key, ModifierKeys modifiers, IRibbonTab ribbonTab = null)
        {
            // set one by one, the key and modifiers make a gesture without the check that refuses a letter without modifier
            var binding = new KeyBinding { Command = command, Key = key, Modifiers = modifiers };
            if (ribbonTab != null)
            {
                this.tabShortcuts.Add((binding, ribbonTab));
            }

            // Registers at once when the shortcut is window-wide or belongs to the tab already
            // selected.
            if (ribbonTab == null || ribbonTab == this.selectedTab)
            {
                this.shell.RegisterKeyboardShortcut(binding);
            }
        }

        private void OnSelectedTabChanged(IRibbonTab tab)
        {
            // Unregisters the old tab's bindings and registers the new tab's, so reselecting the
            // same tab unregisters and then re-registers its bindings.
            foreach (var (binding, shortcutTab) in this.tabShortcuts)
            {
                if (shortcutTab == this.selectedTab)
                {
                    this.shell.UnregisterKeyboardShortcut(binding);
                }

                if (shortcutTab == tab)
                {
                    this.shell.RegisterKeyboardShortcut(binding);
                }
            }
            // Updated only after the loop, because the loop compares against the old tab.
            this.selectedTab = tab;
        }
    }
}
