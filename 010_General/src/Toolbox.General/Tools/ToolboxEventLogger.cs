/*
 * Writes failures, warnings and info messages both as EventSource events and into a static
 * in-memory log shared by every logger instance. Each entry is added under a lock on the log list,
 * passed to subscribers of the static FailureEvent, and then written as an event. A new
 * FailureLogged subscriber first receives every entry already logged, so late subscribers still
 * see earlier messages.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Tracing;
using Toolbox.General.System;

namespace Toolbox.General.Tools
{
    public abstract class ToolboxEventLogger : EventSource
    {
        /// <summary>
        /// Values are powers of two so that keywords can be combined with bitwise OR.
        /// </summary>
        private class Keywords   // This is a bitvector
        {
            public const EventKeywords Page = (EventKeywords)1L;
            public const EventKeywords DataBase = (EventKeywords)2;
            public const EventKeywords Log = (EventKeywords)4;
            public const EventKeywords Diagnostic = (EventKeywords)8;
            public const EventKeywords Perf = (EventKeywords)16;
            public const EventKeywords ApiCall = (EventKeywords)32;
        }
        
        /// <summary>
        /// Entries are never removed, so the log holds everything logged since start and FailureLog
        /// copies all of it.
        /// </summary>
        private static readonly List<LogInfo> ErrLog = new List<LogInfo>();
        private static readonly object LockObject = new object();
        
        public static IEnumerable<LogInfo> FailureLog
        {
            get
            {
                lock (ErrLog)
                {
                    // Returns a copy made under the lock, so callers can enumerate it while other
                    // threads keep logging.
                    return ErrLog.ToArray();
                }
            }
        }

        [Event(0, Message = "Application Failure: {0}", Level = EventLevel.Critical, Keywords = Keywords.Diagnostic)]
        public void Failure(Exception e)
        {
            // MessageException is skipped entirely: it is not logged, not raised to subscribers
            // and not written.
            if (e is MessageException)
            {
                return;
            }

            string description = e.ToString();
            // Forwarded to FailureTxt, so the written event carries id 3 with the exception text
            // rather than id 0.
            FailureTxt(description);
        }

        [Event(1, Message = "Application Warning: {0}", Level = EventLevel.Warning, Keywords = Keywords.Diagnostic)]
        public void Warning(string warning)
        {
            LogInfo log = new LogInfo(warning, LogInfoType.Warning);
            lock (ErrLog)
            {
                ErrLog.Add(log);
            }

            // Subscribers are called on the logging thread after the log lock is released.
            FailureEvent?.Invoke(this, log);
            WriteEvent(1, warning);
        }
        
        [Event(2, Message = "Application Warning: {0}", Level = EventLevel.Informational, Keywords = Keywords.Diagnostic)]
        public void InfoMessage(string infoMessage)
        {
            LogInfo log = new LogInfo(infoMessage, LogInfoType.Information);
            lock (ErrLog)
            {
                ErrLog.Add(log);
            }

            FailureEvent?.Invoke(this, log);
            WriteEvent(2, infoMessage);
        }

        [NonEvent]
        public void Failure(string description, Exception e)
        {
            if (e is MessageException)
            {
                return;
            }

            string failText = description + ":: " + e;
            FailureTxt(failText);
        }

        [Event(3, Message = "Application Failure: {0}", Level = EventLevel.Critical, Keywords = Keywords.Diagnostic)]
        public void FailureTxt(string error)
        {
            LogInfo log = new LogInfo(error, LogInfoType.Error);
            lock (ErrLog)
            {
                ErrLog.Add(log);
            }

            FailureEvent?.Invoke(this, log);
            WriteEvent(3, error);
        }

        /// <summary>
        /// Static, so a handler subscribed through any instance receives entries from all
        /// instances.
        /// </summary>
        private static event EventHandler<LogInfo> FailureEvent;

        public event EventHandler<LogInfo> FailureLogged
        {
            add
            {
                lock (LockObject)
                {
                    FailureEvent += value;
                }

                // Replays the existing entries to the new handler only, under the log lock, so
                // other threads that try to log wait until the replay finishes.
                lock (ErrLog)
                {
                    foreach (LogInfo err in ErrLog)
                    {
                        value.Invoke(this, err);
                    }
                }
            }
            remove
            {
                lock (LockObject)
                {
                    FailureEvent -= value;
                }
            }
        }
    }
}
