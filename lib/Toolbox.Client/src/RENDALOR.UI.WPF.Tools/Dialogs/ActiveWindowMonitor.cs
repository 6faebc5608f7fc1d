using System.Linq;
using System.Windows;

namespace RENDALOR.UI.WPF.Tools.Dialogs
{
    /// <summary>
    /// Keeps the dialogs in front of the window the user works in
    /// </summary>
    public static class ActiveWindowMonitor
    {
        /// <summary>
        /// Gives <paramref name="dialog"/> the active window of the program (else its main window) as owner, when it has none
        /// </summary>
        public static void EnsureOwnership(Window dialog)
        {
            if (dialog.Owner != null || Application.Current == null)
                return;

            var owner = Application.Current.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive && w != dialog)
                        ?? Application.Current.MainWindow;
            if (owner != null && owner != dialog && owner.IsLoaded)
                dialog.Owner = owner;
        }
    }
}
