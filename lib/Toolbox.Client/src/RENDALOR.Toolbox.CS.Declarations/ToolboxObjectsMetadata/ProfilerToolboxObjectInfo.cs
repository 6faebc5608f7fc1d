using System.Collections.Generic;
using System.Drawing;
using Toolbox.General.Objects;
using Toolbox.General.Objects.Profiling;

namespace RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata
{
    /// <summary>
    /// Description of a profiler.
    /// </summary>
    public class ProfilerToolboxObjectInfo : ToolboxObjectInfo, IProfilerToolboxObjectInfo
    {
        public ToxicologicalProfilerExtraInfo ToxProfilerExtraInfo { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the profiler categorises by a list of models, a knowledge base or an experimental database.
        /// </summary>
        public bool HasModelList { get; set; }

        public bool HasKnowledgeBase { get; set; }

        public bool HasExperimentalDatabase { get; set; }

        public IReadOnlyDictionary<string, Color> CategoryColors { get; set; }

        public EnCategoryType ProfilerType { get; set; }

        public IReadOnlyList<string> AllCategories { get; set; }

        public string CounterProfile { get; set; }

        public ToolboxProfilingFlags ProfilerFlags { get; set; }

        /// <summary>
        /// Position of the category among the profiler's categories, -1 if it has no such category.
        /// </summary>
        public int IndexOfCategory(string category)
        {
            if (AllCategories == null)
            {
                return -1;
            }

            for (int i = 0; i < AllCategories.Count; i++)
            {
                if (AllCategories[i] == category)
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
