namespace Toolbox.Client.Declarations.Services.Policies
{
    /// <summary>
    /// The kind of toolbox objects a policy applies to.
    /// </summary>
    public enum ToolboxObjectScope
    {
        Profiler,
        Metabolism,
        Simulator,
        Qsar,
        Domain
    }
}
