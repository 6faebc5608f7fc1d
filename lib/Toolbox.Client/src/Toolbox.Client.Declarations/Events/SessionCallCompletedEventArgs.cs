/*
 * Event data with no members; raising the event is itself the whole message.
 */
using System;

namespace Toolbox.Client.Declarations.Events
{
    public class SessionCallCompletedEventArgs : EventArgs
    {
    }
}
