namespace Toolbox.Client.Declarations.Services
{
    /// <summary>
    /// The dialog that filters the data used in gap filling.
    /// </summary>
    public interface IDataFilterDialog
    {
    }
}
