/*
 * Hosts an OxyPlot PlotView that shows the plot model of a ViewControl, and exposes that model's
 * bottom and left axis limits as plain properties. Setting DataSource also sets the DataContext
 * and swaps the plot's model. The axis properties look up the axis by position on each call, so
 * they read NaN and ignore sets until a source with axes is set. ExportView renders the same model
 * into a memory stream as PNG, SVG or PDF.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Wpf;
using Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.ViewModels;

namespace Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing
{
    /// <summary>
    /// Shows the drawn view of a gap filling (<see cref="DataSource"/>) in a plot, with the axis ranges the user sets.
    /// </summary>
    public class GapFillingControl : UserControl
    {
        private readonly PlotView _plot = new PlotView();
        private ViewControl _dataSource;

        public GapFillingControl()
        {
            Content = _plot;
        }

        /// <summary>
        /// Gets or sets the drawn view shown.
        /// </summary>
        public ViewControl DataSource
        {
            get => _dataSource;
            set
            {
                _dataSource = value;
                DataContext = value;
                // A null source leaves the plot empty.
                _plot.Model = value?.PlotModel;
            }
        }

        public double XAxisMinimum { get => GetRange(AxisPosition.Bottom, a => a.Minimum); set => SetRange(AxisPosition.Bottom, a => a.Minimum = value); }

        public double XAxisMaximum { get => GetRange(AxisPosition.Bottom, a => a.Maximum); set => SetRange(AxisPosition.Bottom, a => a.Maximum = value); }

        public double YAxisMinimum { get => GetRange(AxisPosition.Left, a => a.Minimum); set => SetRange(AxisPosition.Left, a => a.Minimum = value); }

        public double YAxisMaximum { get => GetRange(AxisPosition.Left, a => a.Maximum); set => SetRange(AxisPosition.Left, a => a.Maximum = value); }

        /// <summary>
        /// A picture of the shown view in the given format.
        /// </summary>
        public MemoryStream ExportView(OxyExportType exportType)
        {
            var stream = new MemoryStream();
            var model = DataSource?.PlotModel;
            if (model == null)
            {
                return stream;
            }

            // A control not laid out yet (size 0) is exported at 800 by 600.
            var width = ActualWidth > 0 ? ActualWidth : 800;
            var height = ActualHeight > 0 ? ActualHeight : 600;
            switch (exportType)
            {
                case OxyExportType.PNG:
                    // The PNG exporter takes whole pixels, so a width of 640.7 is cut to 640.
                    new PngExporter { Width = (int)width, Height = (int)height }.Export(model, stream);
                    break;
                case OxyExportType.SVG:
                    new SvgExporter { Width = width, Height = height }.Export(model, stream);
                    break;
                case OxyExportType.PDF:
                    new PdfExporter { Width = width, Height = height }.Export(model, stream);
                    break;
                default:
                    // Any other export type throws.
                    throw new ArgumentOutOfRangeException(nameof(exportType));
            }

            // Rewinds so the caller reads the picture from its start. With no model, the stream is
            // returned empty at this point.
            stream.Position = 0;
            return stream;
        }

        private double GetRange(AxisPosition position, Func<Axis, double> get)
        {
            var axis = FindAxis(position);
            return axis == null ? double.NaN : get(axis);
        }

        private void SetRange(AxisPosition position, Action<Axis> set)
        {
            var axis = FindAxis(position);
            if (axis == null)
            {
                return;
            }

            set(axis);
            // Reset drops the zoom or pan the user made, so the new limit takes effect.
            // InvalidatePlot(false) then redraws without updating the series data.
            axis.Reset();
            DataSource.PlotModel.InvalidatePlot(false);
        }

        private Axis FindAxis(AxisPosition position)
        {
            if (DataSource == null)
            {
                return null;
            }

            // The first axis at that position wins. ViewControl.LoadState adds one bottom axis and
            // one left axis.
            foreach (var axis in DataSource.PlotModel.Axes)
            {
                if (axis.Position == position)
                {
                    return axis;
                }
            }

            return null;
        }
    }
}
