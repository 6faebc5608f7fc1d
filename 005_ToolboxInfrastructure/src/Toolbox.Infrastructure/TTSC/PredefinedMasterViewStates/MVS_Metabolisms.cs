/*
 * Sets up the metabolism master view: color and group options that link relevancy modes for the
 * selected and target endpoints to the owning state, plus the state that registers them. The state
 * starts visible and enabled. It offers grouping by category and by each endpoint mode, and
 * highlighting by each endpoint mode. Grouping by category and coloring by the selected endpoint
 * are the defaults, each pointing at an instance already added to its list.
 */
using System;

namespace Toolbox.Infrastructure.TTSC.PredefinedMasterViewStates
{
    public class VO_Color_Metabolisms_SelectedEndpoint : VO_Color_Relevant
    {
        /// <summary>
        /// Each option passes its owning state and a ViewByRelevancyMode to the base. The mode is
        /// the only thing that separates these four classes from one another and from their
        /// database and profiler counterparts.
        /// </summary>
        public VO_Color_Metabolisms_SelectedEndpoint(RENDALOR.UI.WPF.Tools.Decorators.Models.MasterViewDecoratorState state) : base(state, ViewByRelevancyMode.ColorMetabolismsBySelectedEndpoint)
        { }
    }
    public class VO_Color_Metabolisms_TargetEndpoint : VO_Color_Relevant
    {
        public VO_Color_Metabolisms_TargetEndpoint(RENDALOR.UI.WPF.Tools.Decorators.Models.MasterViewDecoratorState state) : base(state, ViewByRelevancyMode.ColorMetabolismsByTargetEndpoint)
        { }
    }

    public class VO_Group_Metabolisms_SelectedEndpoint : VO_Group_Relevant
    {
        public VO_Group_Metabolisms_SelectedEndpoint(RENDALOR.UI.WPF.Tools.Decorators.Models.MasterViewDecoratorState state) : base(state, ViewByRelevancyMode.GroupMetabolismsBySelectedEndpoint)
        { }
    }

    public class VO_Group_Metabolisms_TargetEndpoint : VO_Group_Relevant
    {
        public VO_Group_Metabolisms_TargetEndpoint(RENDALOR.UI.WPF.Tools.Decorators.Models.MasterViewDecoratorState state) : base(state, ViewByRelevancyMode.GroupMetabolismsByTargetEndpoint)
        { }
    }

    public class PredefinedMetabolismsMasterViewState : MVS_CommonProfilerMetabolism
    {
        public PredefinedMetabolismsMasterViewState(Guid id = default) : base(id)
        {
            IsVisible = true;
            IsEnabled = true;

            //Grouping options
            var groupByCategory = new VO_Group_Category();
            GroupingOptions.Add(groupByCategory);
            GroupingOptions.Add(new VO_Group_Metabolisms_SelectedEndpoint(this));
            GroupingOptions.Add(new VO_Group_Metabolisms_TargetEndpoint(this));

            //Highlighting options
            var colorBySelectedEndpoint = new VO_Color_Metabolisms_SelectedEndpoint(this);
            HighlightingOptions.Add(colorBySelectedEndpoint);
            HighlightingOptions.Add(new VO_Color_Metabolisms_TargetEndpoint(this));

            //Default behaviour setup
            CurrentGroupingOption = groupByCategory;
            CurrentHighlightingOption = colorBySelectedEndpoint;
        }
    }
}
