/*
 * Declares QSAR actions (execute, create, edit, delete, import, export), each returning
 * Task<bool>. SelectRelevantQsars takes a QSAR sequence and asynchronously returns a list of
 * QsarToolboxObjectInfo.
 */
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Toolbox.Infrastructure.Views
{
    public interface IQsarGapFillingService
    {
        Task<bool> ExecuteQsarAsync();
        Task<bool> CreateNewQsarAsync();
        Task<bool> EditExistingQsarAsync();
        Task<bool> DeleteQsar();
        Task<bool> ImportQsar();
        Task<bool> ExportQsar();

        Task<List<QsarToolboxObjectInfo>> SelectRelevantQsars(IEnumerable<QsarToolboxObjectInfo> qsars);
    }
}
