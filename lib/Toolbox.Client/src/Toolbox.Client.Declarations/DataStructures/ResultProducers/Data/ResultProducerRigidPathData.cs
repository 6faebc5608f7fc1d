namespace Toolbox.Client.Declarations.DataStructures.ResultProducers.Data
{
    /// <summary>
    /// Data matrix row of the data of an endpoint path
    /// </summary>
    public class ResultProducerRigidPathData : ResultProducer
    {
    }
}
