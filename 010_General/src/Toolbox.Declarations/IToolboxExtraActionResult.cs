namespace Toolbox.Declarations
{
    /// <summary>
    /// Result of executing an extra action of a Toolbox object.
    /// </summary>
    public interface IToolboxExtraActionResult
    {
        string Explainer { get; }
        int Result { get; }
        string Payload { get; }
    }
}
