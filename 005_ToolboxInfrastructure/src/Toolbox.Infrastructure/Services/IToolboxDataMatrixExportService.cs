/*
 * Declares one parameterless call that exports the current list.
 */
namespace Toolbox.Infrastructure.Services
{
    public interface IToolboxDataMatrixExportService
    {
        void ExportCurrentList();
    }
}
