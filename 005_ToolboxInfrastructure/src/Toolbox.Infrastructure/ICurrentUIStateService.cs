/*
 * Gives the current toolbox UI state and a settable workflow type, with an event raised when that
 * type changes.
 */
using System;
using Toolbox.Client.Declarations;

namespace Toolbox.Infrastructure
{
    public interface ICurrentUIStateService
    {
        ToolboxUiState GetCurrentState();
        UIWorkflowType UiWorkflowType { get; set; }
        event EventHandler<UIWorkflowTypeChangedEventArgs> WorkflowTypeChanged;
    }
}
