using OxyPlot;
using OxyPlot.Series;

namespace RENDALOR.Toolbox.Charts.Helpers
{
    /// <summary>
    /// A drawn bar of a column chart, linked to its category (the colour key) and to the series it belongs to.
    /// </summary>
    public class ColumnContextItem : BarItem
    {
        public ColumnContextItem(double value, string category, BarSeries series, OxyColor color)
            : base(value)
        {
            Category = category;
            Series = series;
            OrigColor = color;
            Color = color;
        }

        /// <summary>
        /// Gets the category of the bar (its colour follows the category).
        /// </summary>
        public string Category { get; }

        public BarSeries Series { get; }

        /// <summary>
        /// Gets or sets the colour the bar is drawn in.
        /// </summary>
        public OxyColor OrigColor { get; set; }
    }
}
