/*
 * Category tree node linking up to its parent and down to its children.
 */
using System.Collections.Generic;

namespace Toolbox.General.Objects.Profiling
{
    public interface IProfilingCategoryNode : IProfilingCategoryNodeBase
    {
        IProfilingCategoryNode ParentNode { get; }
        IReadOnlyList<IProfilingCategoryNode> ChildList { get; }
    }
}
