/*
 * Database view state that adds the hazard-effects grouping and makes it current, keeping the name
 * sort and debug-only size options from its base classes.
 */
using System;

namespace Toolbox.Infrastructure.TTSC.PredefinedMasterViewStates
{
    public class PredefinedDatabaseMasterViewState : BasicDataSourceMasterViewState
    {
        public PredefinedDatabaseMasterViewState(Guid id = default) : base(id)
        {
            IsVisible = true;
            var groupingOption = new VO_Group_Databases_HazardEffects();
            GroupingOptions.Add(groupingOption);

            CurrentGroupingOption = groupingOption;
        }
    }
}
