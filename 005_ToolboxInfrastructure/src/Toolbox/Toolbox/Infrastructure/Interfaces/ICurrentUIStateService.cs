using System;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.Interfaces;

namespace Toolbox.Infrastructure
{
    public interface ICurrentUIStateService
    {
        ToolboxUiState GetCurrentState();
        UIWorkflowType UiWorkflowType { get; set; }
        event EventHandler<UIWorkflowTypeChangedEventArgs> WorkflowTypeChanged;
    }
}
