using Toolbox.General.Metadata;

namespace Toolbox.Client.Declarations.DataStructures.ResultProducers.Data
{
    /// <summary>
    /// Data matrix row of the values of a numeric metadata
    /// </summary>
    public class ResultProducerFromNumMetaData : ResultProducer
    {
        public IDataMetaData NumMetaData { get; set; }
    }
}
