namespace Toolbox.Client.Declarations.Services
{
    /// <summary>
    /// The kinds of toolbox objects that a policy applies to
    /// </summary>
    public enum ToolboxObjectScope
    {
        Profiler,
        Simulator,
        Qsar,
        Domain
    }
}
