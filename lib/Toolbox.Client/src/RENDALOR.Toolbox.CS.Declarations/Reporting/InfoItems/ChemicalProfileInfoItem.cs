using System;
using System.Collections.Generic;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using Toolbox.General.Objects;
using Toolbox.General.Reporting;

namespace RENDALOR.Toolbox.CS.Declarations.Reporting.InfoItems
{
    /// <summary>
    /// Table with the profiling results of the chemicals by one profiler.
    /// </summary>
    [Serializable]
    public class ChemicalProfileInfoItem : InformationItem
    {
        public ChemicalProfileInfoItem(ProfilerToolboxObjectInfo profiler, object options, bool isUserCreated, bool showAllChemicals)
            : base("Category", $"Chemical profile ({profiler.Caption})", InformationIcon.Table, isUserCreated)
        {
            ProfilerId = profiler;
            Options = options;
            ShowAllChemicals = showAllChemicals;
        }

        public ProfilerToolboxObjectInfo ProfilerId { get; }

        /// <summary>
        /// Gets the options the profiler runs with.
        /// </summary>
        public object Options { get; }

        public bool ShowAllChemicals { get; }

        public override IEnumerable<IToolboxObjectId> GetRequiredObjects() => new IToolboxObjectId[] { ProfilerId };
    }
}
