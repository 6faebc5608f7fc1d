using System;
using Toolbox.General.EndpointTree;
using Toolbox.General.Objects;

namespace RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata
{
    /// <summary>
    /// Description of a workflow: the steps that predict one target endpoint.
    /// </summary>
    public class WorkflowToolboxObjectInfo : ToolboxObjectInfo, IWorkflowToolboxObjectInfo
    {
        public DesignationOrdered TargetEndpoint { get; set; }

        public Guid DocumentNodeGuid { get; set; }

        public bool CanBeEdited { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the workflow is standard (standard workflows are visible to all users)..
        /// </summary>
        public bool IsStandard { get; set; }
    }
}
