namespace RENDALOR.Workflow.Declarations.Resources
{
    /// <summary>
    /// A resource of a workflow holding data of type <typeparamref name="T"/>.
    /// </summary>
    public interface IWfResourceData<T>
    {
    }
}
