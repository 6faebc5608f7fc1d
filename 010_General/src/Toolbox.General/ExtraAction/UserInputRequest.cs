/*
 * Request for input from a named UI target, carrying a command number and a payload, each stamped
 * with an id from a shared counter.
 */
using System;
using System.Threading;

namespace Toolbox.General.ExtraAction
{
    [Serializable]
    public class UserInputRequest
    {
        public readonly string TargetUI;
        public readonly int Command;
        public readonly string Payload;

        private static int RequestIdGenerator = 0;
        /// <summary>
        /// Runs before the constructor body and increments the counter atomically, so requests
        /// created on different threads still get distinct ids: 1, 2, 3 and so on. After
        /// int.MaxValue the counter wraps to int.MinValue.
        /// </summary>
        public readonly int RequestId = Interlocked.Increment(ref RequestIdGenerator);
        public UserInputRequest(string targetUI, int command, string payload)
        {
            TargetUI = targetUI;
            Payload = payload;
            Command = command;
        }
    }
}
