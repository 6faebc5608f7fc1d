/*
 * Profiler object contract: its categories with an index lookup, a color per category name, a
 * profiler type and flags, a counter profile name and toxicological extra info.
 */
using Toolbox.General.Objects.Profiling;
using Toolbox.General.Predictions;
using Toolbox.Declarations;
using System.Drawing;
using System.Collections.Generic;

namespace Toolbox.General.Objects
{
    public interface IProfilerToolboxObjectInfo : IToolboxObjectInfo
    {
        ToxicologicalProfilerExtraInfo ToxProfilerExtraInfo { get; }
        IReadOnlyDictionary<string, Color> CategoryColors { get; }
        EnCategoryType ProfilerType { get; }
        IReadOnlyList<string> AllCategories { get; }
        string CounterProfile { get; }
        ToolboxProfilingFlags ProfilerFlags { get; }
        int IndexOfCategory(string category);
    }
}
