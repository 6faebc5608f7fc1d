namespace Toolbox.Client.Declarations.DataStructures.ResultProducers
{
    /// <summary>
    /// Base of the data matrix rows that the client builds from the session's data
    /// </summary>
    public class ResultProducer
    {
    }
}
