/*
 * Represents a profiling category as a node holding a caption, version, child list, parent link,
 * color and a list of toxicological profiler extra-info items. Both constructors store these
 * values, then cache two display strings: the caption passed through
 * HierarchicalCategoryFormatter, and that string with the version appended in parentheses.
 * CategoryToString only picks one of these cached strings, so no formatting happens per call.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;

namespace Toolbox.General.Objects.Profiling
{
    /// <summary>
    /// Profiling category utilized for groupping results from the same group
    /// </summary>
    public static class HierarchicalCategoryFormatter
    {
        /// <summary>
        /// Extension method for converting IProfilingCategory to hierarchical string
        /// </summary>
        /// <param name="category"></param>
        /// <returns></returns>
        public static string CategoryString(this IProfilingCategoryNode category)
        {
            // Wraps the node's own caption in a one-item list and hands it to the list-based
            // CategoryString overload, so the result depends only on NodeCaption, not on
            // ParentNode.
            return new List<string>() { category.NodeCaption }.CategoryString();
        }
    }

    [Serializable]
    public class ProfilingCategoryNode : IProfilingCategoryNode, IProfilingCategoryNodeBase
    {
        /// <summary>
        /// Keeps the caller's child list as given, while a null extra-info list becomes an empty
        /// list, so ToxProfilerDefinition is never null.
        /// </summary>
        public ProfilingCategoryNode(string nodeCaption, int version, IReadOnlyList<IProfilingCategoryNode> childList, IProfilingCategoryNode parent, Color color, IReadOnlyList<ToxicologicalProfilerExtraInfoItem> toxProfilerDefinition)
        {
            NodeCaption = nodeCaption;
            ChildList = childList;
            Version = version;
            ParentNode = parent;
            Color = color;
            ToxProfilerDefinition = toxProfilerDefinition ?? new List<ToxicologicalProfilerExtraInfoItem>();
            // Must run after NodeCaption is assigned, since FullCaption reads it; for version 3
            // and a formatted caption X, _versioned becomes "X (3)".
            _unversioned = FullCaption;
            _versioned = $"{_unversioned} ({version})";
        }

        /// <summary>
        /// Create new category with an empty childList.
        /// </summary>
        /// <param name="nodeCaption"></param>
        /// <param name="version"></param>
        /// <param name="parent"></param>
        /// <param name="color"></param>
        /// <param name="toxProfilerDefinition"></param>
        public ProfilingCategoryNode(string nodeCaption, int version, IProfilingCategoryNode parent, Color color, IReadOnlyList<ToxicologicalProfilerExtraInfoItem> toxProfilerDefinition)
        {
            NodeCaption = nodeCaption;
            Version = version;
            // Each node gets its own new empty list rather than a shared one.
            ChildList = new List<IProfilingCategoryNode>();
            ParentNode = parent;
            Color = color;
            ToxProfilerDefinition = toxProfilerDefinition ?? new List<ToxicologicalProfilerExtraInfoItem>();
            _unversioned = FullCaption;
            _versioned = $"{_unversioned} ({version})";
        }

        public string NodeCaption { get; }

        public IReadOnlyList<IProfilingCategoryNode> ChildList { get; }

        public int Version { get; }

        /// <summary>
        /// Assigning a new parent later leaves the cached strings unchanged, since they were fixed
        /// in the constructor.
        /// </summary>
        public IProfilingCategoryNode ParentNode { get; set; }

        /// <summary>
        /// With the default false, returns the cached form without the version suffix.
        /// </summary>
        public string CategoryToString(bool addVersion = false)
        {
            if (addVersion)
            {
                return _versioned;
            }
            else
            {
                return _unversioned;
            }
        }

        private readonly string _versioned;
        private readonly string _unversioned;

        /// <summary>
        /// The interface sees the same parent as the public settable property, but only as a
        /// read-only member.
        /// </summary>
        IProfilingCategoryNode IProfilingCategoryNode.ParentNode => ParentNode;

        /// <summary>
        /// Recomputed on every read, unlike the strings cached for CategoryToString.
        /// </summary>
        public string FullCaption
        {
            get
            {
                return HierarchicalCategoryFormatter.CategoryString(this);
            }
        }

        public Color Color { get; }
        public IReadOnlyList<ToxicologicalProfilerExtraInfoItem> ToxProfilerDefinition { get; }
    }
}
