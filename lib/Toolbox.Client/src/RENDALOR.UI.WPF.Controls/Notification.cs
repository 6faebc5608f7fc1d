using System.Collections.Generic;
using RENDALOR.UI.WPF.Tools.Models;

namespace RENDALOR.UI.WPF.Controls
{
    /// <summary>
    /// A message shown to the user by the notification area, with the actions it offers.
    /// </summary>
    public class Notification
    {
        public Notification(string message, NotificationType type)
        {
            Message = message;
            Type = type;
        }

        public string Message { get; }

        public NotificationType Type { get; }

        public List<NamedAction> Actions { get; } = new List<NamedAction>();
    }

    /// <summary>
    /// Kind of a <see cref="Notification"/>.
    /// </summary>
    public enum NotificationType
    {
        Info,
        Start,
        Kill
    }
}
