/*
 * Carries the outcome of a workflow run in a binary-serializable form: a message, a status value
 * and the exceptions collected.
 */
using System;
using System.Collections.Generic;
using Toolbox.General.Exceptions;

namespace Toolbox.General.Workflows
{
    [Serializable]
    public class WorkflowStatus
    {
        public WorkflowStatus(string message, WfStatus status, List<SerializableException> exceptions)
        {
            Message = message;
            Status = status;
            // The list is stored as passed, so later changes to the caller's list show up here.
            Exceptions = exceptions;
        }

        public string Message { get; set; }
        public WfStatus Status { get; set; }
        public List<SerializableException> Exceptions { get; set; }
    }
}
