using Toolbox.Client.Declarations.Remote;
using Toolbox.General.Metadata;

namespace Toolbox.Client.Declarations.DataStructures.ResultProducers.Data
{
    /// <summary>
    /// Data matrix row of the values of a numeric metadata.
    /// </summary>
    public class ResultProducerFromNumMetaData : ResultProducer
    {
        public ResultProducerFromNumMetaData(ISessionApi sessionApi, int id, ResultProducer parent, string caption)
            : base(sessionApi, id, parent, caption)
        {
        }

        public IDataMetaData NumMetaData { get; set; }
    }
}
