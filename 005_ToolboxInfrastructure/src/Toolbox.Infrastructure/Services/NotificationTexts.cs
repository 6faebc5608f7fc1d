/*
 * Supplies the fixed English notification texts as read-only instance properties, so a caller
 * needs an instance of the class to read them, and each property returns the same literal on every
 * read.
 */
namespace Toolbox.Infrastructure.Services
{
    /// <summary>
    /// The texts of the notifications that the modules show through <see cref="IToolboxNotificationService"/>.
    /// </summary>
    public class NotificationTexts
    {
        public string Notification_UnexpectedExceptionOccured => "An unexpected error occurred.";

        public string Notification_Text_IUCLIDDataDirectoryNotFound => "The IUCLID data directory was not found. Set it in the options.";

        public string Notification_Text_AllChemicalsFound => "The chemicals were found.";

        public string Notification_Text_NoChemicalsFound => "No chemicals were found.";

        /// <summary>
        /// This caption goes with the busy text below it; no other entry here has a caption of its
        /// own.
        /// </summary>
        public string Notification_Caption_IUCLIDSourceBusy => "IUCLID source busy";

        public string Notification_Text_IUCLIDSourceBusy => "The IUCLID source is used by another task; try again when it has finished.";
    }
}
