using System;

namespace Toolbox.Infrastructure.TTSC.PredefinedMasterViewStates
{
    /// <summary>
    /// Defines the mode used to display any results in the output of Chemical(s) in <see cref="TwoTierSelectionVm"/> where some of them are marked as "relevant", by setting style and order
    /// </summary>
    [Flags]
    public enum ViewByRelevancyMode
    {
        GroupOption = 1 << 1,
        ColorOption = 1 << 2,
        Prifiler = 1 << 3,
        Metabolism = 1 << 4,
        Database = 1 << 5,
        TargetEndpoint = 1 << 6,
        SelectedEndpoint = 1 << 7,

        /// <summary>
        /// Every mode that groups the profilers
        /// </summary>
        GroupProfilersByTargetEndpoint = GroupOption | Prifiler | TargetEndpoint,
        GroupProfilersBySelectedEndpoint = GroupOption | Prifiler | SelectedEndpoint,

        /// <summary>
        /// Every mode that color the profilers
        /// </summary>
        ColorProfilersByTargetEndpoint = ColorOption | Prifiler | TargetEndpoint,
        ColorProfilersBySelectedEndpoint = ColorOption | Prifiler | SelectedEndpoint,

        /// <summary>
        /// Every mode that groups the metabolism
        /// </summary>
        GroupMetabolismsByTargetEndpoint = GroupOption | Metabolism | TargetEndpoint,
        GroupMetabolismsBySelectedEndpoint = GroupOption | Metabolism | SelectedEndpoint,

        /// <summary>
        /// Every mode that color metabolism simulators 
        /// </summary>
        ColorMetabolismsByTargetEndpoint = ColorOption | Metabolism | TargetEndpoint,
        ColorMetabolismsBySelectedEndpoint = ColorOption | Metabolism | SelectedEndpoint,

        /// <summary>
        /// Every mode that color databases 
        /// </summary>
        ColorDatabasesByTargetEndpoint = ColorOption | Database | TargetEndpoint,
        ColorDatabasesBySelectedEndpoint = ColorOption | Database | SelectedEndpoint,

        /// <summary>
        /// Every mode that groups the databases
        /// </summary>
        GroupByDataForSelectedEndpoint = GroupOption | Database | SelectedEndpoint,
        GroupByDataForTargetEndpoint = GroupOption | Database | TargetEndpoint,
    }
}
