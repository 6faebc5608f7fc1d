/*
 * Carries everything ViewControl.LoadState draws: the points, curves, axis descriptions, titles
 * and axis limits.
 */
using System.Collections.Generic;

namespace Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.Models
{
    /// <summary>
    /// What a drawn view shows: its points, curves, axes, ranges and titles.
    /// </summary>
    public class ViewState
    {
        public IEnumerable<CompoundPoint> DataPoints { get; set; } = new List<CompoundPoint>();

        public IEnumerable<ViewCurve> Curves { get; set; } = new List<ViewCurve>();

        /// <summary>
        /// A pair of limits applies only when the minimum is below the maximum. Otherwise, as with
        /// both left at zero, the axis scales itself to the data.
        /// </summary>
        public double MinimumX { get; set; }

        public double MaximumX { get; set; }

        public double MinimumY { get; set; }

        public double MaximumY { get; set; }

        public ViewAxis XAxis { get; set; }

        public ViewAxis YAxis { get; set; }

        public string Title { get; set; }

        public string SubTitle { get; set; }
    }
}
