using System;

namespace Toolbox.General.System
{
    /// <summary>An exception that only carries a message for the user: it is not logged as a failure.</summary>
    [Serializable]
    public class MessageException : Exception
    {
        public MessageException(string message) : base(message)
        { }
    }
}
