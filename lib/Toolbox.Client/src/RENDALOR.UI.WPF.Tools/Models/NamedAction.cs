using System;

namespace RENDALOR.UI.WPF.Tools.Models
{
    /// <summary>
    /// An action with a caption, offered to the user (for instance as a button of a notification).
    /// </summary>
    public class NamedAction
    {
        public NamedAction(string caption, Action action)
        {
            Caption = caption;
            Action = action;
        }

        public string Caption { get; }

        public Action Action { get; }
    }
}
