/*
 * Event arguments for a pause request; they carry only the inherited sender.
 */
namespace Toolbox.Infrastructure.Events.EventArgs
{
    public class PauseRequestedEventArgs : EventArgsBase
    {
        
    }
}
