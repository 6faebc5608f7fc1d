/*
 * Exposes the current ToolboxWorkspace and an event carrying WorkspaceChangedEventArgs.
 */
using System;

namespace Toolbox.Infrastructure.Services
{
    public interface IToolboxWorkspaceService
    {
        ToolboxWorkspace CurrentWorkspace { get; }

        event EventHandler<WorkspaceChangedEventArgs> WorkspaceChanged;
    }
}
