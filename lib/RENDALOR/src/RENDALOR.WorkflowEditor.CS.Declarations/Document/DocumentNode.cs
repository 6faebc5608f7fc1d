namespace RENDALOR.WorkflowEditor.CS.Declarations.Document
{
    /// <summary>
    /// The document (node graph) of a workflow.
    /// </summary>
    public class DocumentNode
    {
    }
}
