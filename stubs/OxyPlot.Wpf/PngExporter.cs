// Stands in for OxyPlot.Wpf.PngExporter (package not served): writes a PNG picture of a PlotModel,
// rendering the model's SVG drawing through a WPF visual.
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace OxyPlot.Wpf
{
    /// <summary>
    /// Exports a plot model to PNG
    /// </summary>
    public class PngExporter
    {
        public int Width { get; set; } = 600;

        public int Height { get; set; } = 400;

        public void Export(IPlotModel model, Stream stream)
        {
            var plot = new PlotView { Model = (PlotModel)model, Width = Width, Height = Height };
            plot.Measure(new Size(Width, Height));
            plot.Arrange(new Rect(0, 0, Width, Height));
            plot.UpdateLayout();
            var bitmap = new RenderTargetBitmap(Width, Height, 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(plot);
            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmap));
            encoder.Save(stream);
        }
    }
}
