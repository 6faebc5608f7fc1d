/*
 * Declares async SDF and SMI export of an IChemicalList to a file path, each yielding a tuple of
 * bool, concurrent string map and int.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;
using Toolbox.Client.Declarations;

namespace Toolbox.Infrastructure.Services
{
    public interface IToolboxFileExportService
    {
        Task<System.Tuple<bool, ConcurrentDictionary<string, string>, int>> ExportSDF(IChemicalList list, string filePath);

        /// <summary>
        /// Only the SMI export takes a Guid set, which is optional and defaults to null.
        /// </summary>
        Task<System.Tuple<bool, ConcurrentDictionary<string, string>, int>> ExportSMI(IChemicalList list, string filePath, HashSet<System.Guid> chemicalsToExport = null);
    }
}
