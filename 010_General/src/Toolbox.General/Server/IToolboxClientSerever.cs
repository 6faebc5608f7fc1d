/*
 * Server contract that shows a chemical's profile for a category, profiler, metabolism and user,
 * requests a calculated data point for a target endpoint, and edits a target endpoint passed by
 * ref, returning a bool. Every call takes a cancellation token.
 */
using Toolbox.General.EndpointTree;
using Toolbox.General.Objects;
using Toolbox.General.User;
using System.Threading;

namespace Toolbox.General.Server
{
    public interface IToolboxClientSerever : IToolboxServer
    {
        void DisplayProfile(IChem chemical, string categoryName, IProfilerToolboxObjectInfo profilerName, IMetabolismToolboxObjectInfo metabolism, CancellationToken token, IToolboxUser user);

        IDataPoint RequestCalculation(IChem chemical, IDesignation targetEndpoint, CancellationToken token);

        bool EditTargetEndpoing(ref DesignationOrdered targetEndpoint, CancellationToken token);
    }
}
