// Stands in for OxyPlot.Wpf.PngExporter (package not served): writes a PNG picture of a PlotModel,
// handing the drawing on to OxyPlot.SkiaSharp's exporter (served, of OxyPlot.Core's version); it needs no WPF.
using System.IO;

namespace OxyPlot.Wpf
{
    /// <summary>
    /// Exports a plot model to PNG.
    /// </summary>
    public class PngExporter
    {
        /// <summary>
        /// Gets or sets the width of the picture in pixels.
        /// </summary>
        public int Width { get; set; } = 600;

        /// <summary>
        /// Gets or sets the height of the picture in pixels.
        /// </summary>
        public int Height { get; set; } = 400;

        /// <summary>
        /// Draws the model into the stream as a PNG picture of the exporter's size.
        /// </summary>
        public void Export(IPlotModel model, Stream stream)
        {
            new OxyPlot.SkiaSharp.PngExporter { Width = Width, Height = Height }.Export(model, stream);
        }
    }
}
