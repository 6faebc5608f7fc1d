/*
 * Window contracts: IWindow registers and unregisters keyboard input bindings, and IShell adds a
 * title note, activation of the full interface, and the current UI mode.
 */
using System.Windows;
using System.Windows.Input;

namespace Toolbox.Infrastructure
{
	public interface IShell:IWindow
	{
        void SetTitleNote(string text);
        void ActivateFullUserInterface();
		ToolboxUIModes CurrentUIMode { get; }

	}
    public interface IWindow
    {
        void RegisterKeyboardShortcut(InputBinding shortcut);

        void UnregisterKeyboardShortcut(InputBinding shortcut);
	}
}
