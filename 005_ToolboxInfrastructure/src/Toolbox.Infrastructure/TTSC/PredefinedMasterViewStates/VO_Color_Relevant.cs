/*
 * Highlights master-view items by workflow relevancy by handing the legend, item style and
 * activation to a ViewByRelevancyCore built for the given state and mode. The mode also supplies
 * the option's name. The callback given to the core runs the action at once with the activation
 * flag.
 */
using RENDALOR.UI.WPF.Tools.Decorators.Models;
using System;
using System.Threading.Tasks;

namespace Toolbox.Infrastructure.TTSC.PredefinedMasterViewStates
{
    public class VO_Color_Relevant : MasterViewHighlightOption
    {
        private readonly ViewByRelevancyCore _QualifierViewByRelevancyCore;

        public VO_Color_Relevant(MasterViewDecoratorState state, ViewByRelevancyMode mode)
            : base(ViewByRelevancyCore.GetOptionName(mode), null)
        {
            _QualifierViewByRelevancyCore = new ViewByRelevancyCore(state, mode, (action, activatedByUser) => action(activatedByUser));
        }

        /// <summary>
        /// Marks the core active before the base activation runs, then awaits the core's own
        /// activation last.
        /// </summary>
        public override async Task OnActivated(bool activatedByUser)
        {
            _QualifierViewByRelevancyCore.IsActive = true;

            await base.OnActivated(activatedByUser);

            await _QualifierViewByRelevancyCore.OnActivated(activatedByUser);
        }

        /// <summary>
        /// The core is marked inactive before the base deactivation runs.
        /// </summary>
        public override void OnDeactivated()
        {
            _QualifierViewByRelevancyCore.IsActive = false;

            base.OnDeactivated();
        }

        public override bool HasLegend
        {
            get { return true; }
        }

        public override RENDALOR.UI.WPF.Tools.Models.Legend GetLegend()
        {
            return _QualifierViewByRelevancyCore.GetLegend();
        }

        public override System.Windows.Media.Brush GetItemStyle(object x)
        {
            return _QualifierViewByRelevancyCore.GetItemStyle(x);
        }
    }
}
