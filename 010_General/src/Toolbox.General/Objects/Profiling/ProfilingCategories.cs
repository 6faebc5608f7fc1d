/*
 * Holds a flat list of profiling category nodes together with the counter category name, building
 * the nodes from existing nodes, from caption strings or from base node descriptions.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;

namespace Toolbox.General.Objects.Profiling
{
    [Serializable]
    public class ProfilingCategories : IProfilingCategories
    {
        public ProfilingCategories(IEnumerable<IProfilingCategoryNode> categories, string counterCategory)
        {
            _childList = new List<IProfilingCategoryNode>();
            if (categories != null)
                _childList.AddRange(categories);
            CounterCategory = counterCategory;
        }

        /// <summary>
        /// Each caption gets version 3 plus hashModifier and no parent; it gets defCounterColor
        /// when it equals counterCategory or when counterCategory is null, and defColor otherwise.
        /// </summary>
        public ProfilingCategories(IEnumerable<string> categories, string counterCategory, Color defColor, Color defCounterColor, int hashModifier = 0) : this(null as IEnumerable<IProfilingCategoryNode>, counterCategory)
        {
            _childList.AddRange(categories.Select(cat => new ProfilingCategoryNode(cat, 3+hashModifier, null, 
                counterCategory == null || cat.Equals(counterCategory) ? defCounterColor : defColor, null)));
        }

        public ProfilingCategories(IEnumerable<IProfilingCategoryNodeBase> categories, string counterCategory) : this(null as IEnumerable<IProfilingCategoryNode>, counterCategory)
        {
            // Copies caption, version, color and tox definition into a new node with no parent and
            // an empty child list.
            foreach (var profCat in categories)
            {
                var cat = new ProfilingCategoryNode(profCat.NodeCaption, profCat.Version, null, profCat.Color, profCat.ToxProfilerDefinition);
                _childList.Add(cat);
            }
        }

        public string CounterCategory { get; }

        /// <summary>
        /// Exposes the internal list itself as read-only, so it reflects any nodes the constructors
        /// added.
        /// </summary>
        public IReadOnlyList<IProfilingCategoryNode> ChildList => _childList;
        private readonly List<IProfilingCategoryNode> _childList;
    }
}
