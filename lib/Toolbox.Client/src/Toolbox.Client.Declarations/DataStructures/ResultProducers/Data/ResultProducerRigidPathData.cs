using Toolbox.Client.Declarations.Remote;

namespace Toolbox.Client.Declarations.DataStructures.ResultProducers.Data
{
    /// <summary>
    /// Data matrix row of the data of an endpoint path.
    /// </summary>
    public class ResultProducerRigidPathData : ResultProducer
    {
        public ResultProducerRigidPathData(ISessionApi sessionApi, int id, ResultProducer parent, string caption)
            : base(sessionApi, id, parent, caption)
        {
        }
    }
}
