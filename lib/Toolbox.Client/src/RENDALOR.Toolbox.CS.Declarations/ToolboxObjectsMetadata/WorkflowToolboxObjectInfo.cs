using System;
using Toolbox.General.EndpointTree;
using Toolbox.General.Objects;

namespace RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata
{
    /// <summary>
    /// A workflow of the server: the endpoint it predicts, its document, and whether it is a standard one.
    /// </summary>
    public class WorkflowToolboxObjectInfo : ToolboxObjectInfo, IWorkflowToolboxObjectInfo
    {
        public DesignationOrdered TargetEndpoint { get; set; }

        public Guid DocumentNodeGuid { get; set; }

        public bool CanBeEdited { get; set; }

        public bool IsStandard { get; set; }
    }
}
