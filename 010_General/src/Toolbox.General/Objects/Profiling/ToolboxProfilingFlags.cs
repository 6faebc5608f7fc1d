/*
 * Bit flags for a profiler's category behaviour; each value is its own power of two, so values
 * combine with OR, and None is zero.
 */
using System;

namespace Toolbox.General.Objects.Profiling
{
    [Flags]
    [Serializable]
    public enum ToolboxProfilingFlags
    {
        None = 0,
        IndependentCategories = 0x01,
        HierarchicalCategories = 0x02,
        DecisionTree = 0x04,
        OrderedCategories = 0x08,
        CanAddDomain = 0x10,
    }
}
