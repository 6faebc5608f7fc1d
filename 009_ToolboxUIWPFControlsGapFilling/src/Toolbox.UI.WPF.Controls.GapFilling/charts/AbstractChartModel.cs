/*
 * Gives chart views a ViewControl model whose curve loading and plot mouse-down handling do
 * nothing, so curves and clicks are ignored.
 */
namespace Toolbox.UI.WPF.Controls.GapFilling.Charts
{
    using System.Collections.Generic;

    using OxyPlot;

    using Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.Models;
    using Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.ViewModels;

    public class AbstractChartModel : ViewControl
    {
        protected override void LoadCurves(IEnumerable<ViewCurve> state)
        {
        
        }

        public override void HandlePlotMouseDown(object sender, OxyMouseDownEventArgs e)
        {
        }
    }
}
