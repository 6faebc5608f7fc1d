namespace RENDALOR.WorkflowEditor.General.Declarations.Resources
{
    /// <summary>
    /// Description of a resource (input or result) of a workflow.
    /// </summary>
    public class ResourceInfo
    {
    }
}
