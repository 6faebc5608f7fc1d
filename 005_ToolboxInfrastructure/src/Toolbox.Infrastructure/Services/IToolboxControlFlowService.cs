/*
 * Exposes a settable ToolboxControlFlow whose changes are reported through INotifyPropertyChanged.
 */
using System.ComponentModel;

namespace Toolbox.Infrastructure.Services
{
    public interface IToolboxControlFlowService : INotifyPropertyChanged
    {
        ToolboxControlFlow CurrentControlFlow { get; set; }
    }
}
