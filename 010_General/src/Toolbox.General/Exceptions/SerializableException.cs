/*
 * Carries an exception's message and stack trace as plain settable properties, together with a
 * flag, so the details can be serialized; the one-argument constructor sets only the flag and
 * leaves message and trace null.
 */
using System;

namespace Toolbox.General.Exceptions
{
    [Serializable]
    public class SerializableException
    {
        public bool IsWfException { get; set; }
        public string Message { get; set; }
        public string StackTrace { get; set; }

        public SerializableException(bool isWfException, string message, string stackTrace)
        {
            IsWfException = isWfException;
            Message = message;
            StackTrace = stackTrace;

        }
        public SerializableException(bool isWfException)
        {
            IsWfException = isWfException;
        }
    }
}
