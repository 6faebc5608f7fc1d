/*
 * Two-step import of external files: IImportInformer uploads a stream with a configuration and
 * returns an IExternalImporter, which then commits field mappings, associates integer-keyed
 * columns with names, designations and unit pairs, imports with layout and header flags, lists
 * saved maps and removes its session. Both sides expose the file name.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.DataMatrix;
using RENDALOR.UI.WPF.MatrixImport.ViewModels;
using Toolbox.General.Objects;

namespace Toolbox.Infrastructure
{
    public interface IExternalImporter
    {
        Task<ImportMappingResult> CommitMapping(Dictionary<string,string> map, bool saveMapping = false);
        Task<ImportCommitResult> Import(ToolboxObjectAbout about, bool asHorizontal, bool hasHeader);
        /// <summary>
        /// Settable asynchronous callback that takes one key-value mapping and returns a bool.
        /// </summary>
        Func<KeyValuePair<string, string>, Task<bool>> AddMapping { get; set; }
        Task RemoveSession();

        Task<ImportAssociationResult> AssociateColumns(
            Dictionary<int, string> dictionary,
            Dictionary<int, General.EndpointTree.Designation> designations,
            Dictionary<int, Tuple<string, string>> unitInfos);

        Task<IEnumerable<KeyValuePair<string, string>>> GetAllMaps();
        string FileName { get; }
        string Separator { get; }
    }

    public interface IImportInformer
    {
        string FileName { get; }
        public string UniqueImportId { get; }
        ConcurrentDictionary<string, int?> GetMetadataNodes();
        Task<IExternalImporter> UploadFile(Stream content, ImportConfiguration configuration);
    }
}
