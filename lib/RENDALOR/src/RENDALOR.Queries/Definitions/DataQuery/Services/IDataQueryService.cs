using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RENDALOR.UoM.Interfaces;

namespace RENDALOR.Queries.Definitions.DataQuery.Services
{
    /// <summary>
    /// Answers questions about the data that queries can ask for: its endpoint tree, metadata and units.
    /// </summary>
    public interface IDataQueryService
    {
        /// <summary>
        /// The endpoint tree of the data (of the sources named, when given).
        /// </summary>
        IReadOnlyCollection<PathTreeNode> GetEndpointTree(IEnumerable<string> dataSources = null);

        IReadOnlyCollection<string> GetDescriptorMetadataKeys(IEnumerable<PathTreeNode> paths);

        IReadOnlyCollection<string> GetTextMetadataKeys(IEnumerable<PathTreeNode> paths);

        /// <summary>
        /// The text and the numeric metadata keys at the paths.
        /// </summary>
        Task<Tuple<IReadOnlyCollection<string>, IReadOnlyCollection<string>>> GetMetadataKeys(IEnumerable<PathTreeNode> paths);

        IReadOnlyCollection<string> GetTextMetadataValues(IEnumerable<PathTreeNode> paths, string metadataKey, IEnumerable<string> exceptFromSources = null);

        IEnumerable<IUnitFamily> GetUnitFamilies(IEnumerable<PathTreeNode> paths);

        IEnumerable<IUnitFamily> GetUnitFamiliesByTE(DataPointQuery query);

        IEnumerable<IUnitFamily> GetUnitFamilies(IEnumerable<PathTreeNode> paths, string descriptor);
    }
}
