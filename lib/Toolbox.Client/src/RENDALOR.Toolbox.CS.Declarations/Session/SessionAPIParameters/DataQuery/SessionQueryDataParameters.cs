using System.Collections.Generic;
using RENDALOR.Queries.Definitions.DataQuery;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.DataQuery
{
    /// <summary>
    /// What a <see cref="QueryItem"/> asks about the data of the session.
    /// </summary>
    public enum QueryWhat
    {
        /// <summary>The endpoint tree of the data.</summary>
        EndpointStructure,

        /// <summary>The names of the text metadata at the paths.</summary>
        TextMetadata,

        /// <summary>The names of the numeric metadata (descriptors) at the paths.</summary>
        DescriptorMetadata,

        /// <summary>The values of a text metadata at the paths.</summary>
        TextMetadataValues,

        /// <summary>The unit families of the data at the paths.</summary>
        UnitFamilies,

        /// <summary>The unit families of a descriptor at the paths.</summary>
        UnitFamiliesFromDescriptor
    }

    /// <summary>
    /// One question about the data: what, at which endpoint tree paths, and for which key.
    /// </summary>
    public class QueryItem
    {
        public QueryItem(QueryWhat what, IEnumerable<PathTreeNode> paths, string key)
        {
            What = what;
            Paths = paths == null ? null : new List<PathTreeNode>(paths);
            Key = key;
        }

        public QueryWhat What { get; }

        public IReadOnlyList<PathTreeNode> Paths { get; }

        public string Key { get; }
    }

    /// <summary>
    /// Asks questions about the data of the session.
    /// </summary>
    public class SessionQueryDataParameters : SessionBasicParameters
    {
        public SessionQueryDataParameters(IEnumerable<QueryItem> items)
        {
            Items = new List<QueryItem>(items);
        }

        public IReadOnlyList<QueryItem> Items { get; }
    }

    /// <summary>
    /// The answer to one <see cref="QueryItem"/>.
    /// </summary>
    public class QueryItemResult
    {
        public List<PathTreeNode> EndpointTree { get; set; } = new List<PathTreeNode>();

        public List<string> Values { get; set; } = new List<string>();
    }

    /// <summary>
    /// Answer to <see cref="SessionQueryDataParameters"/>, one result an item.
    /// </summary>
    public class SessionQueryDataResult : SessionBasicResult
    {
        public List<QueryItemResult> QueryResults { get; set; } = new List<QueryItemResult>();
    }

    /// <summary>
    /// Asks for the unit families (their invariant codes) of the data a data point query matches.
    /// </summary>
    public class SessionQueryDataTEParameters : SessionBasicParameters
    {
        public SessionQueryDataTEParameters(DataPointQuery query)
        {
            Query = query;
        }

        public DataPointQuery Query { get; }
    }

    public class SessionQueryDataTEResult : SessionBasicResult
    {
        public List<string> Scales { get; set; } = new List<string>();
    }
}
