/*
 * Master-view state for data sources that adds size grouping and size sorting on top of the name
 * sort, but only when a debugger is attached at construction.
 */
using System;

namespace Toolbox.Infrastructure.TTSC.PredefinedMasterViewStates
{
    public class BasicDataSourceMasterViewState : BasicTTSCMasterViewDecoratorState
    {
        //Constructors
        public BasicDataSourceMasterViewState(Guid id = default) : base(id)
        {
            if (System.Diagnostics.Debugger.IsAttached)
            {
                GroupingOptions.Add(new VOD_Group_DataSources_Size());
                SortingOptions.Add(new VOD_Sort_DataSources_Size());
            }
        }
    }
}
