namespace Toolbox.Infrastructure
{
    public enum ToolboxControlFlow
    {
        Default, Scripting,

        // the name the modules use for Default
        None = Default
    }
}
