using System;

namespace Toolbox.UI.WPF.Controls.GapFilling.ViewModels.Options
{
    /// <summary>
    /// An error occurred while the prediction was made.
    /// </summary>
    public class ErrorNotificationEventArgs : EventArgs
    {
        public ErrorNotificationEventArgs(string errorMessage)
        {
            ErrorMessage = errorMessage;
        }

        public string ErrorMessage { get; }
    }
}
