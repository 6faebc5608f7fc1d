/*
 * ToolboxException subtype that only passes its message to the base.
 */
namespace Toolbox.General.Exceptions
{
    public class ToolboxCalculationException : ToolboxException
    {
        public ToolboxCalculationException(string message) : base(message)
        {
        }
    }
}
