namespace Toolbox.General.System
{
    /// <summary>Marks a module interface of the Toolbox.</summary>
    public interface IToolboxModule
    {
    }
}
