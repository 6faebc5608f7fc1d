using Toolbox.Client.Declarations.Remote;
using Toolbox.General.Metadata;

namespace Toolbox.Client.Declarations.DataStructures.ResultProducers.Data
{
    /// <summary>
    /// Data matrix row of the values of a string metadata.
    /// </summary>
    public class ResultProducerFromStringMetaData : ResultProducer
    {
        public ResultProducerFromStringMetaData(ISessionApi sessionApi, int id, ResultProducer parent, string caption)
            : base(sessionApi, id, parent, caption)
        {
        }

        public IStringMetaData StringMetaData { get; set; }
    }
}
