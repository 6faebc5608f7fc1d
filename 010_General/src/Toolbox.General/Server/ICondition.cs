/*
 * Condition pairing a stereo mode with a target endpoint designation.
 */
using Toolbox.General.Metadata;

namespace Toolbox.General.Server
{
    public interface ICondition
    {
        StereoMode StereoMode { get; }
        EndpointTree.IDesignation TargetEndpoint { get; }
    }
}
