/*
 * Message-only ToolboxException subtype, distinct so callers can catch it separately.
 */
namespace Toolbox.General.Exceptions
{
    public class UnknownToolboxObjectException : ToolboxException
    {
        public UnknownToolboxObjectException(string message)
            : base(message)
        {
        }
    }
}
