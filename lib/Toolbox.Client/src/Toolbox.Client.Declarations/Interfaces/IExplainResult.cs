namespace Toolbox.Client.Declarations.Interfaces
{
    /// <summary>
    /// A result that an explainer can explain
    /// </summary>
    public interface IExplainResult
    {
    }
}
