/*
 * Holds the outcome of a user input request; the success flag, integer result and text payload are
 * fixed at construction, while the request id and error text stay writable afterward.
 */
using System;

namespace Toolbox.General.ExtraAction
{
    [Serializable]
    public class UserInputResult
    {
        public int RequestId;
        public readonly bool Success;
        public readonly int IntResult;
        public readonly string Payload;

        public string Error;
        public UserInputResult(bool success, int intResult, string payload)
        {
            Success = success;
            IntResult = intResult;
            Payload = payload;
        }
    }
}
