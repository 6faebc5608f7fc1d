using Toolbox.General.Metadata;

namespace Toolbox.Client.Declarations.DataStructures.ResultProducers.Data
{
    /// <summary>
    /// Data matrix row of the values of a string metadata
    /// </summary>
    public class ResultProducerFromStringMetaData : ResultProducer
    {
        public IStringMetaData StringMetaData { get; set; }
    }
}
