/*
 * Data point holding its data, its data type and a designation as MetaData.
 */
using Toolbox.General.Data;

namespace Toolbox.General.Server
{
    public interface IDataPoint
    {
        IData Data { get; }
        DataType DataType { get; }
        EndpointTree.IDesignation MetaData { get; }
    }
}
