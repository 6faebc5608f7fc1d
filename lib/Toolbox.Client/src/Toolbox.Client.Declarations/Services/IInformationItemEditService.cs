namespace Toolbox.Client.Declarations.Services
{
    /// <summary>
    /// Edits the information items of a report
    /// </summary>
    public interface IInformationItemEditService
    {
    }
}
