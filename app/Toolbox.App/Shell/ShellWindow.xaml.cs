using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Input;
using Toolbox.Infrastructure;

namespace Toolbox.App.Shell
{
    /// <summary>
    /// The main window: the ribbon, the notifications, the left panel, the main area and the progress bar.
    /// The IntegrationModule puts the shell services' views into it.
    /// </summary>
    [Export(typeof(IShell))]
    public partial class ShellWindow : Window, IShell
    {
        private const string ProgramTitle = "Toolbox";

        public ShellWindow()
        {
            InitializeComponent();
        }

        public ToolboxUIModes CurrentUIMode { get; private set; } = ToolboxUIModes.Indeterminate;

        /// <summary>
        /// Shows the note (the current document, for instance) after the program's name in the title bar.
        /// </summary>
        public void SetTitleNote(string text)
        {
            Dispatcher.Invoke(() => Title = string.IsNullOrEmpty(text) ? ProgramTitle : $"{ProgramTitle} {text}");
        }

        public void ActivateFullUserInterface()
        {
            CurrentUIMode = ToolboxUIModes.Complicated;
        }

        public void RegisterKeyboardShortcut(InputBinding shortcut)
        {
            InputBindings.Add(shortcut);
        }

        public void UnregisterKeyboardShortcut(InputBinding shortcut)
        {
            InputBindings.Remove(shortcut);
        }

        /// <summary>
        /// Puts the views of the shell services into the window.
        /// </summary>
        internal void ShowParts(FrameworkElement ribbon, FrameworkElement leftPanel, FrameworkElement notifications, FrameworkElement progress)
        {
            RibbonHost.Content = ribbon;
            LeftPanelHost.Content = leftPanel;
            NotificationsHost.Content = notifications;
            ProgressHost.Content = progress;
        }
    }
}
