using System.Windows;
using Toolbox.Infrastructure.Services;

namespace Toolbox.UI.WPF.Controls.GapFilling
{
    /// <summary>
    /// The messages the session control shows.
    /// </summary>
    public static class DialogServiceExtensions
    {
        /// <summary>
        /// Shows a message with its text aligned as given.
        /// </summary>
        public static void ShowMessage(this IDialogService dialogService, string message, string caption, TextAlignment textAlignmentForMessage) =>
            dialogService.ShowMessage(message, caption, null, textAlignmentForMessage);
    }
}
