/*
 * Sets up the profiler master view the same way as the metabolism one: four options map the
 * selected and target endpoints to profiler-specific relevancy modes, and a state that starts
 * visible and enabled registers them. Grouping offers category plus both endpoint modes, and
 * highlighting offers both endpoint modes. The defaults are grouping by category and coloring by
 * the selected endpoint.
 */
using System;

namespace Toolbox.Infrastructure.TTSC.PredefinedMasterViewStates
{
    public class VO_Color_Profilers_SelectedEndpoint : VO_Color_Relevant
    {
        /// <summary>
        /// The base receives the owning state and a profiler-specific ViewByRelevancyMode; the mode
        /// alone distinguishes these classes.
        /// </summary>
        public VO_Color_Profilers_SelectedEndpoint(RENDALOR.UI.WPF.Tools.Decorators.Models.MasterViewDecoratorState state) : base(state, ViewByRelevancyMode.ColorProfilersBySelectedEndpoint)
        { }
    }
    public class VO_Color_Profilers_TargetEndpoint : VO_Color_Relevant
    {
        public VO_Color_Profilers_TargetEndpoint(RENDALOR.UI.WPF.Tools.Decorators.Models.MasterViewDecoratorState state) : base(state, ViewByRelevancyMode.ColorProfilersByTargetEndpoint)
        { }
    }

    public class VO_Group_Profilers_SelectedEndpoint : VO_Group_Relevant
    {
        public VO_Group_Profilers_SelectedEndpoint(RENDALOR.UI.WPF.Tools.Decorators.Models.MasterViewDecoratorState state) : base(state, ViewByRelevancyMode.GroupProfilersBySelectedEndpoint)
        { }
    }
    public class VO_Group_Profilers_TargetEndpoint : VO_Group_Relevant
    {
        public VO_Group_Profilers_TargetEndpoint(RENDALOR.UI.WPF.Tools.Decorators.Models.MasterViewDecoratorState state) : base(state, ViewByRelevancyMode.GroupProfilersByTargetEndpoint)
        { }
    }

    public class PredefinedProfilesMasterViewState : MVS_CommonProfilerMetabolism
    {
        public PredefinedProfilesMasterViewState(Guid id = default) : base(id)
        {
            IsVisible = true;
            IsEnabled = true;

            //Grouping options
            var groupByCategory = new VO_Group_Category();
            GroupingOptions.Add(groupByCategory);
            GroupingOptions.Add(new VO_Group_Profilers_SelectedEndpoint(this));
            GroupingOptions.Add(new VO_Group_Profilers_TargetEndpoint(this));

            //Highlighting options
            var colorBySelectedEndpoint = new VO_Color_Profilers_SelectedEndpoint(this);
            HighlightingOptions.Add(colorBySelectedEndpoint);
            HighlightingOptions.Add(new VO_Color_Profilers_TargetEndpoint(this));

            //Default behaviour setup
            CurrentGroupingOption = groupByCategory;
            CurrentHighlightingOption = colorBySelectedEndpoint;
        }
    }
}
