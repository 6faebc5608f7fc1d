/*
 * Bundles two master view decorator states, one for profiling and one for metabolisms, and offers
 * two ways to fill them.
 */
using RENDALOR.UI.WPF.Tools.Decorators.Models;
using Toolbox.Infrastructure.TTSC.PredefinedMasterViewStates;
using Toolbox.Infrastructure.TTSC.PredefinedMasterViewStates.Profilers;
using Toolbox.Infrastructure.TTSC.PredefinedMasterViewStates.Subcategorization;

namespace Toolbox.UI.WPF.Controls.TwoTierSelection.Misc
{
    public class SubcategorizeDialogMasterViewOptions
    {
        public MasterViewDecoratorState ProfilingViewState { get; set; }
        public MasterViewDecoratorState MetabolismsViewState { get; set; }

        /// <summary>
        /// Each null argument is replaced by the predefined state for its side, so both properties
        /// are always set after this constructor. For example, passing only a profiling state keeps
        /// it and uses the predefined metabolisms state.
        /// </summary>
        public SubcategorizeDialogMasterViewOptions(MasterViewDecoratorState pViewState = null, MasterViewDecoratorState mViewState = null)
        {
            ProfilingViewState = pViewState ?? new PredefinedProfilesMasterViewState();
            MetabolismsViewState = mViewState ?? new PredefinedMetabolismsMasterViewState();
        }

        /// <summary>
        /// Both subcategorization states are built from the same sort type value.
        /// </summary>
        public SubcategorizeDialogMasterViewOptions(int sortType)
        {
            ProfilingViewState = new SubcategorizationProfilesViewState(sortType);
            MetabolismsViewState = new SubcategorizationMetabolismsViewState(sortType);
        }
    }
}
