using System.Collections.Generic;
using System.Windows;

namespace Toolbox.Docking.Client.Services
{
    /// <summary>
    /// Messages, confirmations and modal dialogs shown over the main window.
    /// </summary>
    public interface ITbDialogService
    {
        /// <summary>
        /// Shows a message, with optional key/value details listed below it.
        /// </summary>
        void ShowMessage(string message, string caption = null, IEnumerable<KeyValuePair<string, string>> details = null,
            TextAlignment textAlignment = TextAlignment.Left);

        /// <summary>
        /// Asks the user to confirm; true when confirmed.
        /// </summary>
        bool Confirm(string message, string caption = null, bool skippable = false,
            TextAlignment textAlignment = TextAlignment.Center, int width = 550, int height = 200);

        /// <summary>
        /// Shows a modal dialog; true when it was accepted.
        /// </summary>
        bool ShowDialog(Window dialog, WindowStartupLocation location = WindowStartupLocation.CenterOwner);
    }
}
