/*
 * Profile node bound to a profiler, with a lookup of a localized string for a category.
 */
using Toolbox.General.Objects;

namespace Toolbox.General.EndpointTree.Profiling
{
    public interface ITreeNodeProfileConcrete : ITreeNodeProfileType, ITreeNodeProfile
    {
        IProfilerToolboxObjectInfo Profiler { get; }
        string GetLocalString(string category);
    }
}
