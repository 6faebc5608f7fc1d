using System.Collections.Generic;
using System.Linq;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Legends;
using OxyPlot.Series;
using Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.Models;

namespace Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.ViewModels
{
    /// <summary>
    /// A drawn view of a gap filling state: the plot model made from a <see cref="ViewState"/>.
    /// </summary>
    public abstract class ViewControl : StateControl
    {
        protected ViewControl()
        {
            // the legend of the titled series, drawn while the Show legend option is on
            PlotModel = new PlotModel { IsLegendVisible = false };
            PlotModel.Legends.Add(new Legend());
#pragma warning disable CS0618 // the plot model's mouse events are how the views take clicks
            PlotModel.MouseDown += (sender, e) => HandlePlotMouseDown(sender, e);
#pragma warning restore CS0618
        }

        public PlotModel PlotModel { get; }

        public ViewAxis XViewAxis { get; private set; }

        public ViewAxis YViewAxis { get; private set; }

        public ViewState State { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether the user selects points by dragging a region over the plot.
        /// </summary>
        public bool IsSelectionEnabled { get; set; }

        /// <summary>
        /// Gets the drawn axes (bottom and left).
        /// </summary>
        public Axis XAxis => PlotModel.Axes.FirstOrDefault(a => a.Position == AxisPosition.Bottom);

        public Axis YAxis => PlotModel.Axes.FirstOrDefault(a => a.Position == AxisPosition.Left);

        /// <summary>
        /// Draws the state: its axes, titles and curves (and, in derived views, its points).
        /// </summary>
        public virtual void LoadState(ViewState state)
        {
            State = state;
            XViewAxis = state.XAxis;
            YViewAxis = state.YAxis;
            PlotModel.Series.Clear();
            PlotModel.Axes.Clear();
            PlotModel.Title = state.Title;
            PlotModel.Subtitle = state.SubTitle;
            PlotModel.Axes.Add(MakeAxis(AxisPosition.Bottom, state.XAxis, state.MinimumX, state.MaximumX));
            PlotModel.Axes.Add(MakeAxis(AxisPosition.Left, state.YAxis, state.MinimumY, state.MaximumY));

            LoadCurves(state.Curves ?? Enumerable.Empty<ViewCurve>());
            DrawPoints();
            PlotModel.InvalidatePlot(true);
            OnPropertyChanged(nameof(PlotModel));
        }

        /// <summary>
        /// Draws the curves of the state, each as a line.
        /// </summary>
        protected virtual void LoadCurves(IEnumerable<ViewCurve> curves)
        {
            foreach (var curve in curves)
            {
                // one legend entry for each kind of curve
                var title = PlotModel.Series.Any(s => Equals(s.Tag, curve.CurveType)) ? null : curve.CurveType.ToString();
                var line = new LineSeries { Title = title, Color = curve.Options.Color, StrokeThickness = curve.Options.LineThickness, Tag = curve.CurveType };
                line.Points.AddRange(curve.Points.Select(p => new DataPoint(p.X, p.Y)));
                PlotModel.Series.Add(line);
            }
        }

        /// <summary>
        /// A mouse button went down on the plot (nothing to do in a plain view).
        /// </summary>
        public virtual void HandlePlotMouseDown(object sender, OxyMouseDownEventArgs e)
        {
        }

        /// <summary>
        /// Draws the points of the state (none in a view of curves only).
        /// </summary>
        protected virtual void DrawPoints()
        {
        }

        private static LinearAxis MakeAxis(AxisPosition position, ViewAxis axis, double minimum, double maximum)
        {
            var title = axis == null ? null : axis.Units == null || string.IsNullOrEmpty(axis.Units.Unit) ? axis.Title : $"{axis.Title} [{axis.Units.Unit}]";
            var result = new LinearAxis { Position = position, Title = title };
            if (minimum < maximum)
            {
                result.Minimum = minimum;
                result.Maximum = maximum;
            }

            return result;
        }
    }
}
