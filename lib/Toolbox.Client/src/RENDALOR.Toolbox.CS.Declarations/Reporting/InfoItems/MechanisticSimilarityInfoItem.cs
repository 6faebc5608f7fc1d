/*
 * Holds one profiler, one metabolism simulator and four display flags for a category table, all
 * set only in the constructor. The caption is built from both objects' captions, and both are
 * named as the objects the item needs.
 */
using System;
using System.Collections.Generic;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using Toolbox.General.Objects;
using Toolbox.General.Reporting;

namespace RENDALOR.Toolbox.CS.Declarations.Reporting.InfoItems
{
    /// <summary>
    /// Table with the profiling similarity of the chemicals by one profiler, accounting for their metabolism by one simulator.
    /// </summary>
    [Serializable]
    public class MechanisticSimilarityInfoItem : InformationItem
    {
        /// <summary>
        /// Both profiler and metabolism must be non-null, since their Caption is read in the base
        /// call.
        /// </summary>
        public MechanisticSimilarityInfoItem(ProfilerToolboxObjectInfo profiler, MetabolismToolboxObjectInfo metabolism,
            bool includeParents, bool includeMetabolites, bool showTable, bool showChart)
            : base("Category", $"Mechanistic similarity ({profiler.Caption}, {metabolism.Caption})", InformationIcon.Table, false)
        {
            ProfilerId = profiler;
            MetabolismId = metabolism;
            IncludeParents = includeParents;
            IncludeMetabolites = includeMetabolites;
            ShowTable = showTable;
            ShowChart = showChart;
        }

        public ProfilerToolboxObjectInfo ProfilerId { get; }

        public MetabolismToolboxObjectInfo MetabolismId { get; }

        public bool IncludeParents { get; }

        public bool IncludeMetabolites { get; }

        public bool ShowTable { get; }

        public bool ShowChart { get; }

        /// <summary>
        /// Gives exactly two objects: the profiler first, then the simulator.
        /// </summary>
        public override IEnumerable<IToolboxObjectId> GetRequiredObjects() => new IToolboxObjectId[] { ProfilerId, MetabolismId };
    }
}
