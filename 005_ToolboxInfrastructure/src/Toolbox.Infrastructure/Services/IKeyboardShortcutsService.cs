/*
 * Binds a command to a key and modifiers, optionally tied to a ribbon tab, which defaults to null.
 */
using System.Windows.Input;
using Toolbox.Infrastructure.Ribbon;

namespace Toolbox.Infrastructure.Services
{
    public interface IKeyboardShortcutsService
    {
        void RegisterShortcut(ICommand command, Key key, ModifierKeys modifiers, IRibbonTab ribbonTab = null);
    }
}
