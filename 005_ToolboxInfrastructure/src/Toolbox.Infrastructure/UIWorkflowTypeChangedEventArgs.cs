/*
 * Event data carrying one UIWorkflowType value, which stays settable after construction.
 */
using System;

namespace Toolbox.Infrastructure
{
    public class UIWorkflowTypeChangedEventArgs : EventArgs
    {
        public UIWorkflowType WorkflowType { get; set; }

        public UIWorkflowTypeChangedEventArgs(UIWorkflowType wt)
        {
            WorkflowType = wt;
        }
    }
}
