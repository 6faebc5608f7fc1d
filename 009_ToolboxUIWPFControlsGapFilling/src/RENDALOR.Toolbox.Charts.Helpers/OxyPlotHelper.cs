using System.Collections.Generic;
using System.Windows.Media;
using OxyPlot;

namespace RENDALOR.Toolbox.Charts.Helpers
{
    /// <summary>
    /// The colours of the categories of the charts: the default ones and those the user chose.
    /// </summary>
    public static class OxyPlotHelper
    {
        /// <summary>
        /// Gets the colour each category is drawn in.
        /// </summary>
        public static Dictionary<string, Color> CategoryColors { get; } = new Dictionary<string, Color>();

        /// <summary>
        /// Gets the colour a category had before the user changed it.
        /// </summary>
        public static Dictionary<string, Color> DefaultCategoryColors { get; } = new Dictionary<string, Color>();

        public static Color ToColor(this OxyColor color) => Color.FromArgb(color.A, color.R, color.G, color.B);
    }
}
