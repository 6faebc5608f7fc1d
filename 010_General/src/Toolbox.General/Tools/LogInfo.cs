/*
 * Records one log message with its kind and the local time it was created; the fields are
 * readonly, so an entry cannot change after construction.
 */
using System;

namespace Toolbox.General.Tools
{
    public class LogInfo
    {
        public LogInfo(string text, LogInfoType logInfoType)
        {
            Text = text;
            LogInfoType = logInfoType;
            // Local clock time taken when the entry is built.
            Time = DateTime.Now;
        }

        public readonly string Text;
        public readonly DateTime Time;
        public readonly LogInfoType LogInfoType;

        /// <summary>
        /// Error and InitError count as errors; Warning and Information do not.
        /// </summary>
        public static bool IsErrorType(LogInfoType erType) =>
          erType == LogInfoType.Error || erType == LogInfoType.InitError;
        public bool IsError => IsErrorType(LogInfoType);

        static string ErrTypeToString(LogInfoType errType)
        {
            switch (errType)
            {
                case LogInfoType.Warning: return "Warning";
                case LogInfoType.Information: return "Information";
                case LogInfoType.InitError: return "Initialization";
                case LogInfoType.Error: return "Error";
                default: throw new ArgumentOutOfRangeException(nameof(errType), errType, null);
            }
        }
    }
}
