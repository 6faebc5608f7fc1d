using System;
using System.Collections.Generic;
using System.Linq;
using Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.Models;

namespace Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.CustomEventArgs
{
    /// <summary>
    /// Points of a drawn view that were focused, marked or asked for.
    /// </summary>
    public class PointEventArgs : EventArgs
    {
        public PointEventArgs(IEnumerable<CompoundPoint> points)
        {
            Points = points?.ToList() ?? new List<CompoundPoint>();
        }

        public IEnumerable<CompoundPoint> Points { get; }

        /// <summary>
        /// Gets or sets a value indicating whether the chemical list scrolls to the points.
        /// </summary>
        public bool AutoScroll { get; set; }
    }
}
