namespace Toolbox.Infrastructure
{
    public enum ToolboxControlFlow
    {
        Default, Scripting
    }
}
