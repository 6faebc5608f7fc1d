using System;

namespace Toolbox.Infrastructure.Services
{
    using RENDALOR.Prism.Mvvm;

    public interface IToolboxWorkspaceService
    {
        ToolboxWorkspace CurrentWorkspace { get; }

        event EventHandler<WorkspaceChangedEventArgs> WorkspaceChanged;
    }
}
