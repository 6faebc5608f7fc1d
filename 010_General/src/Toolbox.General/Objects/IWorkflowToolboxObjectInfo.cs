using System;
using Toolbox.General.EndpointTree;
using Toolbox.Declarations;

namespace Toolbox.General.Objects
{
    public interface IWorkflowToolboxObjectInfo : IToolboxObjectInfo
    {
        /// <summary>
        /// An ordered designation, unlike the plain IDesignation used elsewhere.
        /// </summary>
        DesignationOrdered TargetEndpoint { get; }
        Guid DocumentNodeGuid { get; }
        bool CanBeEdited { get; }
        // Standard workflows are visible to all users after their application to the given instance.
        bool IsStandard { get; }
    }
}
