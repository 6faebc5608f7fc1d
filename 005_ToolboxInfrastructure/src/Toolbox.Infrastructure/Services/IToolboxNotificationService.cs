using System;
using System.Threading.Tasks;
using RENDALOR.UI.WPF.Controls;
namespace Toolbox.Infrastructure.Services
{
    public interface IToolboxNotificationService
    {
        void Notify(Notification notification);

        void ClearAll();

        /// <summary>
        /// Shows the notification whose text <paramref name="text"/> picks.
        /// </summary>
        Task Notification(Func<NotificationTexts, string> text);

        /// <summary>
        /// Shows the notification whose caption and text <paramref name="caption"/> and <paramref name="text"/> pick.
        /// </summary>
        Task Notification(Func<NotificationTexts, string> caption, Func<NotificationTexts, string> text);

        /// <summary>
        /// Shows the notification area if hidden, hides it if shown.
        /// </summary>
        void ChangeVisibility();
    }
}
