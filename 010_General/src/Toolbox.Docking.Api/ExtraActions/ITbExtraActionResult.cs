namespace Toolbox.Docking.Api.ExtraActions
{
    /// <summary>
    /// Result of executing an extra action.
    /// </summary>
    public interface ITbExtraActionResult
    {
        string Explainer { get; }
        int Result { get; }
        string Payload { get; }
    }
}
