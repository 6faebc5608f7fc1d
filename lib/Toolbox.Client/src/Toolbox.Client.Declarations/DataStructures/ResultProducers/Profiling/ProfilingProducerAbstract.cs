using Toolbox.Client.Declarations.Remote;

namespace Toolbox.Client.Declarations.DataStructures.ResultProducers.Profiling
{
    /// <summary>
    /// Base of the data matrix rows that show the categories of a profiler.
    /// </summary>
    public abstract class ProfilingProducerAbstract : ResultProducer
    {
        protected ProfilingProducerAbstract(ISessionApi sessionApi, int id, ResultProducer parent, string caption)
            : base(sessionApi, id, parent, caption)
        {
        }
    }
}
