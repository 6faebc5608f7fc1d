/*
 * Event arguments for selection of a gap-filling point; they carry only the inherited sender.
 */
namespace Toolbox.Infrastructure.Events.EventArgs
{
    public class GapFillingPointSelectedArgs : EventArgsBase
    {
    }
}
