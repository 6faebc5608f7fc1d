/*
 * Root of a profiling category tree: a counter category name and the top-level nodes.
 */
using System.Collections.Generic;

namespace Toolbox.General.Objects.Profiling
{
    public interface IProfilingCategories
    {
        string CounterCategory { get; }
        IReadOnlyList<IProfilingCategoryNode> ChildList { get; }
    }
}
