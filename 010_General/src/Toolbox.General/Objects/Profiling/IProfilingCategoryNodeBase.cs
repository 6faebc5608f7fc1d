/*
 * Shared category node data: its own caption and full caption, an integer version, a display color
 * and its toxicological profiler definition items.
 */
using System;
using System.Drawing;
using System.Collections.Generic;

namespace Toolbox.General.Objects.Profiling
{
    public interface IProfilingCategoryNodeBase
    {
        string NodeCaption { get; }
        int Version { get; }
        string FullCaption { get; }
        Color Color { get; }
        IReadOnlyList<ToxicologicalProfilerExtraInfoItem> ToxProfilerDefinition { get; }
    }
}
