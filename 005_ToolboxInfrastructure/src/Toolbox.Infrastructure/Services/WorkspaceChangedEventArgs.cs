/*
 * Event data that hands the ToolboxWorkspace given at construction to handlers, read-only from
 * outside.
 */
using System;

namespace Toolbox.Infrastructure.Services
{
    public class WorkspaceChangedEventArgs : EventArgs
    {
        public WorkspaceChangedEventArgs(ToolboxWorkspace workspace)
        {
            Workspace = workspace;
        }

        public ToolboxWorkspace Workspace { get; private set; }
    }
}
