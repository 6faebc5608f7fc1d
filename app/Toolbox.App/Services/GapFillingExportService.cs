/*
 * Turns each data-points view of a gap filling list into a PNG picture. For each such view it
 * builds an OxyPlot model with a bottom and a left linear axis, one scatter series per data
 * series, and a diamond prediction marker when the prediction has both coordinates. The model is
 * rendered into a rewound memory stream, and the streams are grouped by view type and then by
 * caption. Other view kinds are skipped, a null view list gives an empty result, and the work runs
 * synchronously inside an already completed task.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using OxyPlot.Wpf;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Views;
using Toolbox.Client.Declarations;
using Toolbox.Infrastructure.Generic;

namespace Toolbox.App.Services
{
    /// <summary>
    /// The pictures (PNG) of the views of a gap filling state: each view's data series and prediction drawn on its axes.
    /// The pictures are drawn by OxyPlot.SkiaSharp (through the OxyPlot.Wpf stand-in's PngExporter), without WPF.
    /// </summary>
    [Export(typeof(IGapFillingExportService))]
    public class GapFillingExportService : IGapFillingExportService
    {
        /// <summary>
        /// The pictures of the list's views, by the view's type and caption.
        /// </summary>
        public Task<Dictionary<EnGfStateViewTypes, Dictionary<string, MemoryStream>>> ExtractImages(IGapFillingStateList list)
        {
            var images = new Dictionary<EnGfStateViewTypes, Dictionary<string, MemoryStream>>();
            // OfType keeps only the data-points views, and a null view list is treated as empty.
            foreach (var view in (list.GfView ?? new List<GfStateView>()).OfType<GfStateViewDataPoints>())
            {
                var picture = new MemoryStream();
                new PngExporter().Export(Plot(view), picture);
                // Rewound so that a reader of the stream starts at the first byte of the picture.
                picture.Position = 0;
                // The inner dictionary is created on the first view of each type.
                if (!images.TryGetValue(view.ViewType, out var byCaption))
                {
                    images[view.ViewType] = byCaption = new Dictionary<string, MemoryStream>();
                }

                // The key is the caption, or the type's name when there is no caption, and a later
                // view with the same key replaces the earlier picture.
                byCaption[view.Caption ?? view.ViewType.ToString()] = picture;
            }
            return Task.FromResult(images);
        }

        private static PlotModel Plot(GfStateViewDataPoints view)
        {
            // Without a caption, the title is the view's titles joined with spaces.
            var model = new PlotModel { Title = view.Caption ?? string.Join(" ", view.Titles) };
            // A missing limit becomes NaN, which OxyPlot takes as an automatic range for that end
            // of the axis.
            model.Axes.Add(new LinearAxis { Position = AxisPosition.Bottom, Title = Title(view.XAxis), Minimum = view.XMin ?? double.NaN, Maximum = view.XMax ?? double.NaN });
            model.Axes.Add(new LinearAxis { Position = AxisPosition.Left, Title = Title(view.YAxis), Minimum = view.YMin ?? double.NaN, Maximum = view.YMax ?? double.NaN });
            foreach (var serie in view.DataSeries)
            {
                model.Series.Add(Scatter(serie.Caption, serie.Points, MarkerType.Circle));
            }

            // The prediction is drawn only when both its X and its Y are present.
            if (view.Prediction?.X != null && view.Prediction.Y != null)
            {
                model.Series.Add(Scatter("Prediction", new[] { view.Prediction }, MarkerType.Diamond));
            }

            return model;
        }

        private static ScatterSeries Scatter(string title, IEnumerable<GfStateViewPoint> points, MarkerType marker)
        {
            var series = new ScatterSeries { Title = title, MarkerType = marker };
            // Points missing either coordinate are dropped; for example, (1, null) is skipped
            // while (1, 2) is kept.
            series.Points.AddRange(points.Where(p => p.X != null && p.Y != null).Select(p => new ScatterPoint(p.X.Value, p.Y.Value)));
            return series;
        }

        /// <summary>
        /// With variable "Dose" and unit "mg/kg" the title is "Dose [mg/kg]", and with an empty
        /// unit it is just "Dose".
        /// </summary>
        private static string Title(GfStateViewAxis axis) => string.IsNullOrEmpty(axis.ScaleOrUnit) ? axis.Variable : $"{axis.Variable} [{axis.ScaleOrUnit}]";
    }
}
