using OxyPlot;

namespace Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.Options
{
    /// <summary>
    /// How a curve is drawn.
    /// </summary>
    public class LineSerieOptions
    {
        public OxyColor Color { get; set; } = OxyColors.Red;

        public double LineThickness { get; set; } = 1;
    }
}
