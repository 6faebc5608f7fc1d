using System.Collections.Generic;

namespace RENDALOR.Queries.Definitions.DataQuery
{
    /// <summary>Query for data points: the endpoint tree paths, the text metadata and the numeric descriptors they must have.</summary>
    public class DataPointQuery : DataQuery
    {
        public List<PathTreeNode> DataPath { get; set; } = new List<PathTreeNode>();

        public List<TextQuery> TextMetadata { get; set; } = new List<TextQuery>();

        public List<ParameterQuery> Descriptors { get; set; } = new List<ParameterQuery>();
    }
}
