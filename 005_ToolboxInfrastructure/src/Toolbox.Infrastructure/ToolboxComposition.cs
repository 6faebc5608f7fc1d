/*
 * Wraps composition errors so that their message carries the stack trace and the deepest inner
 * exception, and keeps the last such error in a static slot.
 */
using System;
using System.Text;

namespace Toolbox.Infrastructure
{
    public partial class ToolboxCompositionException : Exception
    {
        public ToolboxCompositionException(Exception e) : base(CreateMessage(e), e)
        {
        }

        /// <summary>
        /// Example: A wrapping B wrapping C gives A's message and trace, then "Inner exception:"
        /// with C's message and trace. B is skipped, and the recursion stops after one level
        /// because C has no inner exception.
        /// </summary>
        private static string CreateMessage(Exception e)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(e.Message);
            sb.Append(System.Environment.NewLine);

            if (!string.IsNullOrEmpty(e.StackTrace))
            {
                sb.Append("\nStack trace:\n\n");
                sb.Append(e.StackTrace);
                sb.Append(System.Environment.NewLine);
            }

            Exception inner = e.InnerException;
            if (inner != null)
            {
                while (inner.InnerException != null)
                {
                    inner = inner.InnerException;
                }
            }
            if (inner != null)
            {
                sb.Append("Inner exception:\n\n");
                sb.Append(CreateMessage(inner));
            }

            return sb.ToString();
        }
    }

    public class ToolboxComposition
    {
        public static Exception _lastError;
        public static Exception LastError
        {
            get
            {
                return _lastError;
            }
            set
            {
                if (value == null)
                {
                    _lastError = null;
                    return;
                }
                else
                {
                    // Any non-null value is wrapped anew; assigning the public _lastError field
                    // directly bypasses this wrapping.
                    _lastError = new ToolboxCompositionException(value);
                }
            }
        }
    }
}
