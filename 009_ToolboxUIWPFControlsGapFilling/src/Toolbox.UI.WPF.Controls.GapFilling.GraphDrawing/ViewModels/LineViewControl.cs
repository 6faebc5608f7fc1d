using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using OxyPlot;
using OxyPlot.Series;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.History;
using Toolbox.UI.WP.GapFilling.Common;
using Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.CustomEventArgs;
using Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.Models;

namespace Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.ViewModels
{
    /// <summary>
    /// A drawn view of data points (descriptor against endpoint, residuals, intercorrelation): the user
    /// focuses points, marks them (to be removed), inverts or clears the marks.
    /// </summary>
    [Export(typeof(LineViewControl))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class LineViewControl : ViewControl
    {
        private List<CompoundPoint> _points = new List<CompoundPoint>();
        private ScreenPoint? _regionStart;

        public LineViewControl()
        {
#pragma warning disable CS0618 // the plot model's mouse events are how the views take clicks
            PlotModel.MouseUp += (sender, e) => HandlePlotMouseUp(e);
#pragma warning restore CS0618
        }

        /// <summary>
        /// Focused points changed (the chemical list follows them).
        /// </summary>
        public event EventHandler<PointEventArgs> FocusedPointsChanged = delegate { };

        /// <summary>
        /// Marked points changed, with the reason of the marks.
        /// </summary>
        public event EventHandler<PointEventArgsWithReasonHistory> MarkedPointsChanged = delegate { };

        /// <summary>
        /// The details of points were asked for.
        /// </summary>
        public event EventHandler<PointEventArgs> DetailsWindowRequestedForPoints = delegate { };

        /// <summary>
        /// Removal of the marked points was asked for.
        /// </summary>
        public event EventHandler<PointEventArgs> RemoveMarkedDataPointsRequested = delegate { };

        /// <summary>
        /// Gets the options whose state the drawing follows.
        /// </summary>
        public IOptionNodeContainer Options { get; private set; }

        /// <summary>
        /// Gets the drawn points.
        /// </summary>
        public IEnumerable<CompoundPoint> ActivePoints => _points;

        /// <summary>
        /// Gets the marks last applied.
        /// </summary>
        public PointFilter Filter { get; private set; }

        /// <summary>
        /// Gets the marked points.
        /// </summary>
        public IReadOnlyCollection<CompoundPoint> MarkedPoints => GetMarkedPoints().ToList();

        /// <summary>
        /// Gets or sets a value indicating whether the range of the analogues' values is drawn (between the lowest and the highest value).
        /// </summary>
        public bool ShowConfidenceRange
        {
            get => _showConfidenceRange;
            set
            {
                _showConfidenceRange = value;
                Redraw();
            }
        }

        private bool _showConfidenceRange;

        /// <summary>
        /// Focuses the points of the chemicals whose value of a descriptor lies in the range asked for.
        /// </summary>
        public void InstantMultiSelectDescriptor(object descriptor, IEnumerable<Guid> chemicals, double? minimum, double? maximum)
        {
            var ids = new HashSet<Guid>(chemicals);
            FocusMultiplePoints(_points.Where(p => ids.Contains(p.ChemId)).ToList(), true, true);
        }

        /// <summary>
        /// A left click focuses the point hit; with region selection on, it also starts the region.
        /// </summary>
        public override void HandlePlotMouseDown(object sender, OxyMouseDownEventArgs e)
        {
            if (e.ChangedButton != OxyMouseButton.Left)
            {
                return;
            }

            if ((e.HitTestResult?.Item as ScatterPoint)?.Tag is CompoundPoint point)
            {
                FocusMultiplePoints(new[] { point }, true, true);
            }

            _regionStart = IsSelectionEnabled ? e.Position : null;
        }

        /// <summary>
        /// The end of a region dragged with region selection on: focuses the points inside the region.
        /// </summary>
        private void HandlePlotMouseUp(OxyMouseEventArgs e)
        {
            var start = _regionStart;
            _regionStart = null;
            if (start == null || XAxis == null || YAxis == null || start.Value.DistanceTo(e.Position) < 3)
            {
                return;
            }

            double x1 = XAxis.InverseTransform(start.Value.X), x2 = XAxis.InverseTransform(e.Position.X);
            double y1 = YAxis.InverseTransform(start.Value.Y), y2 = YAxis.InverseTransform(e.Position.Y);
            FocusMultiplePoints(_points.Where(p => p.X >= Math.Min(x1, x2) && p.X <= Math.Max(x1, x2) && p.Y >= Math.Min(y1, y2) && p.Y <= Math.Max(y1, y2)).ToList(), true, true);
        }

        public void Initialize(IOptionNodeContainer options)
        {
            Options = options;
        }

        public override void LoadState(ViewState state)
        {
            _points = state.DataPoints?.ToList() ?? new List<CompoundPoint>();
            base.LoadState(state);
        }

        public IEnumerable<CompoundPoint> GetFocusedPoints() => _points.Where(p => p.HasState(PointState.IsChemicalListSelection)).ToList();

        public IEnumerable<CompoundPoint> GetMarkedPoints() => _points.Where(p => p.HasState(PointState.Selected)).ToList();

        /// <summary>
        /// Focuses the given points (only those), raising <see cref="FocusedPointsChanged"/> when asked.
        /// </summary>
        public void FocusMultiplePoints(IEnumerable<CompoundPoint> points, bool raiseEvent, bool autoScroll)
        {
            var focused = new HashSet<CompoundPoint>(points);
            foreach (var point in _points)
            {
                if (focused.Contains(point))
                {
                    point.AddState(PointState.IsChemicalListSelection);
                }
                else
                {
                    point.RemoveState(PointState.IsChemicalListSelection);
                }
            }

            Redraw();
            if (raiseEvent)
            {
                FocusedPointsChanged(this, new PointEventArgs(GetFocusedPoints()) { AutoScroll = autoScroll });
            }
        }

        /// <summary>
        /// A filter with no marks.
        /// </summary>
        public PointFilter DefaultFilter() => new PointFilter();

        /// <summary>
        /// Marks the points that stand for the filter's marked data, for the given reason.
        /// </summary>
        public void ApplyFilter(PointFilter filter, GFStateHistoryItem reason)
        {
            Filter = filter;
            var marked = new HashSet<int>(filter.StateMap[PointState.Selected]);
            foreach (var point in _points)
            {
                if (point.DataIds.Any(marked.Contains))
                {
                    point.AddState(PointState.Selected);
                }
                else
                {
                    point.RemoveState(PointState.Selected);
                }
            }

            Redraw();
            MarkedPointsChanged(this, new PointEventArgsWithReasonHistory(GetMarkedPoints(), reason));
        }

        /// <summary>
        /// Marks the focused points (adding to the marks).
        /// </summary>
        public void MarkFocusedPoints(GFStateHistoryItem reason)
        {
            MarkPoints(GetMarkedPoints().Concat(GetFocusedPoints()), reason);
        }

        /// <summary>
        /// Marks the unmarked points and unmarks the marked ones.
        /// </summary>
        public void InvertMarkedDataPoints()
        {
            MarkPoints(_points.Where(p => !p.HasState(PointState.Selected)).ToList(), new GFStateManualRemove());
        }

        /// <summary>
        /// Marks the points whose value lies more than two standard deviations from the mean of the values.
        /// </summary>
        /// <returns>The number of points marked as outliers</returns>
        public int MarkOutliers()
        {
            if (_points.Count < 3)
            {
                return 0;
            }

            var mean = _points.Average(p => p.Y);
            var deviation = Math.Sqrt(_points.Sum(p => (p.Y - mean) * (p.Y - mean)) / (_points.Count - 1));
            var outliers = _points.Where(p => Math.Abs(p.Y - mean) > 2 * deviation).ToList();
            if (outliers.Count > 0)
            {
                MarkPoints(GetMarkedPoints().Concat(outliers), new GFStateManualRemove());
            }

            return outliers.Count;
        }

        private void MarkPoints(IEnumerable<CompoundPoint> points, GFStateHistoryItem reason)
        {
            var filter = DefaultFilter();
            filter.Update(this, new Dictionary<PointState, IEnumerable<int>> { { PointState.Selected, points.SelectMany(p => p.DataIds).ToList() } });
            ApplyFilter(filter, reason);
        }

        protected override void DrawPoints()
        {
            if (_showConfidenceRange && _points.Count > 0)
            {
                var range = new AreaSeries { Title = "Range", Color = OxyColors.LightGray, Tag = "Range" };
                double minimum = _points.Min(p => p.Y), maximum = _points.Max(p => p.Y), left = _points.Min(p => p.X), right = _points.Max(p => p.X);
                range.Points.Add(new DataPoint(left, maximum));
                range.Points.Add(new DataPoint(right, maximum));
                range.Points2.Add(new DataPoint(left, minimum));
                range.Points2.Add(new DataPoint(right, minimum));
                PlotModel.Series.Add(range);
            }

            AddScatter("Data points", _points.Where(p => !p.HasState(PointState.Selected) && !p.HasState(PointState.IsPredictedTarget)), OxyColors.SteelBlue, MarkerType.Circle);
            AddScatter("Marked", _points.Where(p => p.HasState(PointState.Selected)), OxyColors.Gray, MarkerType.Cross);
            AddScatter("Target", _points.Where(p => p.HasState(PointState.IsPredictedTarget)), OxyColors.Red, MarkerType.Diamond);
            AddScatter("Focused", _points.Where(p => p.HasState(PointState.IsChemicalListSelection)), OxyColors.Orange, MarkerType.Square);
        }

        private void AddScatter(string title, IEnumerable<CompoundPoint> points, OxyColor color, MarkerType marker)
        {
            var series = new ScatterSeries { Title = title, MarkerFill = color, MarkerStroke = color, MarkerType = marker, MarkerSize = 4 };
            series.Points.AddRange(points.Select(p => new ScatterPoint(p.X, p.Y, double.NaN, double.NaN, p)));
            PlotModel.Series.Add(series);
        }

        private void Redraw()
        {
            foreach (var scatter in PlotModel.Series.Where(s => s is ScatterSeries || "Range".Equals(s.Tag)).ToList())
            {
                PlotModel.Series.Remove(scatter);
            }

            DrawPoints();
            PlotModel.InvalidatePlot(true);
        }
    }
}
