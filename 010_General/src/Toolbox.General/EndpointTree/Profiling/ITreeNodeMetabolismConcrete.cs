/*
 * Profile node tied to one concrete metabolism object.
 */
using Toolbox.General.Objects;

namespace Toolbox.General.EndpointTree.Profiling
{
    public interface ITreeNodeMetabolismConcrete : ITreeNodeProfile
    {
        IMetabolismToolboxObjectInfo Metabolism { get; }
    }
}
