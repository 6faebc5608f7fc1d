using System.Linq;
using System.Windows;

namespace RENDALOR.UI.WPF.Tools.Dialogs
{
    /// <summary>
    /// Keeps dialogs over the window the user works in
    /// </summary>
    public static class ActiveWindowMonitor
    {
        /// <summary>
        /// The active window of the program, else its main window
        /// </summary>
        public static Window GetActiveWindow()
        {
            return Application.Current?.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive) ?? Application.Current?.MainWindow;
        }

        /// <summary>
        /// Gives the dialog the active window as owner, unless it has one
        /// </summary>
        public static void EnsureOwnership(Window dialog)
        {
            if (dialog.Owner != null)
                return;

            var owner = GetActiveWindow();
            if (owner != null && owner != dialog && owner.IsLoaded)
                dialog.Owner = owner;
        }
    }
}
