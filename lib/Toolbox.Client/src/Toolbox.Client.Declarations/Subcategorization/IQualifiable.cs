namespace Toolbox.Client.Declarations.Subcategorization
{
    /// <summary>
    /// An object that subcategorization qualifies (groups and sorts).
    /// </summary>
    public interface IQualifiable
    {
    }
}
