using Toolbox.General.Data;
using Toolbox.General.EndpointTree;
using Toolbox.General.Server;

namespace RENDALOR.Toolbox.CS.Declarations.Results
{
    /// <summary>
    /// A value of a chemical as the server API gives it: the value, its kind, and where it stands
    /// (endpoint position and metadata).
    /// </summary>
    public class DataPoint : IDataPoint
    {
        public DataPoint(IData data, DataType dataType, IDesignation metaData)
        {
            Data = data;
            DataType = dataType;
            MetaData = metaData;
        }

        public IData Data { get; }

        public DataType DataType { get; }

        public IDesignation MetaData { get; }

        public override string ToString() => $"{MetaData?.RigidPath}: {Data}";
    }
}
