/*
 * An exception type that only passes its message to Exception.
 */
using System;

namespace Toolbox.General.Exceptions
{
    public class ToolboxException : Exception
    {
        public ToolboxException(string message) : base(message)
        {
        }
    }
}
