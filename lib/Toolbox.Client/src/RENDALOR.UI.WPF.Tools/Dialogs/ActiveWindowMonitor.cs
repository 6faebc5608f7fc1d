using System.Linq;
using System.Windows;

namespace RENDALOR.UI.WPF.Tools.Dialogs
{
    /// <summary>
    /// Finds the window the user works in, to own the dialogs opened from it.
    /// </summary>
    public static class ActiveWindowMonitor
    {
        /// <summary>
        /// The active window of the program, else its main window.
        /// </summary>
        public static Window GetActiveWindow()
        {
            var application = Application.Current;
            if (application == null)
            {
                return null;
            }

            return application.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive) ?? application.MainWindow;
        }

        /// <summary>
        /// Gives <paramref name="dialog"/> the active window as owner, centred on it, unless it has an owner.
        /// </summary>
        public static void EnsureOwnership(this Window dialog)
        {
            if (dialog.Owner != null)
            {
                return;
            }

            var owner = GetActiveWindow();
            if (owner != null && owner != dialog)
            {
                dialog.Owner = owner;
                dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
        }
    }
}
