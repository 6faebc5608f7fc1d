/*
 * Load wraps the descriptor in a private StackedColumnChart, builds its OxyPlot model and shows
 * its PlotView as this control's content. The control re-raises the chart's selection events with
 * itself as sender. Build makes one stacked bar series per auxiliary category, with one item per
 * column, and records which descriptor column each item came from. Clicks resolve an item to that
 * column's context id, and SelectContextObjects paints the matching items black. Category colours
 * come from the static OxyPlotHelper dictionaries, so charts built here share one colour per
 * category name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using OxyPlot.Wpf;
using RENDALOR.Toolbox.Charts.Helpers;
using RENDALOR.Toolbox.CS.Declarations.Charts;
using Toolbox.General.Charts;

namespace Toolbox.UI.WPF.Controls.Chart
{
    /// <summary>
    /// Shows a chart described by a chart descriptor: a stacked column chart drawn with OxyPlot, one bar series per
    /// auxiliary category; clicking a bar selects its column (<see cref="SelectionChanged"/>).
    /// </summary>
    public class ChartControl : UserControl
    {
        private StackedColumnChart _chart;

        public event EventHandler<ChartSelectionChangedEventArgs> SelectionChanged = delegate { };

        /// <summary>
        /// Builds and shows the chart of the descriptor.
        /// </summary>
        public IAbstractChart Load(IChartDescriptor descriptor)
        {
            // Unhooking the previous chart stops a replaced chart from still raising this
            // control's event.
            if (_chart != null)
            {
                _chart.SelectionChanged -= OnSelectionChanged;
            }

            // The cast throws InvalidCastException for any other descriptor type.
            _chart = new StackedColumnChart((StackedColumnChartDescriptor)descriptor);
            _chart.Build();
            _chart.SelectionChanged += OnSelectionChanged;
            Content = _chart.ChartUI;
            return _chart;
        }

        /// <summary>
        /// Highlights the columns with the given context ids.
        /// </summary>
        public void SelectContextObjects(IEnumerable<int> contextIds) => _chart?.SelectContextObjects(contextIds);

        private void OnSelectionChanged(object sender, ChartSelectionChangedEventArgs e) => SelectionChanged(this, e);

        private sealed class StackedColumnChart : IAbstractChart
        {
            private readonly StackedColumnChartDescriptor _descriptor;
            private readonly PlotView _view = new PlotView();
            private readonly Dictionary<ColumnContextItem, ChartColumn> _columns = new Dictionary<ColumnContextItem, ChartColumn>();

            public StackedColumnChart(StackedColumnChartDescriptor descriptor)
            {
                _descriptor = descriptor;
            }

            public event EventHandler<ChartSelectionChangedEventArgs> SelectionChanged = delegate { };

            public object ChartUI => _view;

            public void Build()
            {
                var model = new PlotModel { Title = _descriptor.Title };
                // Null category lists count as empty, so the chart still gets its axes, just no
                // series.
                var categories = _descriptor.GetCategories() ?? new List<string>();
                var auxCategories = _descriptor.GetAuxCategories() ?? new List<string>();
                model.Axes.Add(new CategoryAxis { Position = AxisPosition.Left, Title = _descriptor.XLabel, ItemsSource = categories });
                model.Axes.Add(new LinearAxis { Position = AxisPosition.Bottom, Title = _descriptor.YLabel, MinimumPadding = 0, AbsoluteMinimum = 0 });
                for (var aux = 0; aux < auxCategories.Count; aux++)
                {
                    var key = auxCategories[aux];
                    // The colour is chosen in order: the user's choice, else the recorded default,
                    // else the palette cycled by index. With a 12-colour palette, aux index 13
                    // takes entry 1.
                    var color = OxyPlotHelper.CategoryColors.TryGetValue(key, out var chosen)
                        ? OxyColor.FromArgb(chosen.A, chosen.R, chosen.G, chosen.B)
                        : OxyPlotHelper.DefaultCategoryColors.TryGetValue(key, out var original) ? OxyColor.FromArgb(original.A, original.R, original.G, original.B) : model.DefaultColors[aux % model.DefaultColors.Count];
                    // The first colour a category gets is kept as its default, so later charts
                    // reuse it even when the category sits at another palette index.
                    if (!OxyPlotHelper.DefaultCategoryColors.ContainsKey(key))
                    {
                        OxyPlotHelper.DefaultCategoryColors[key] = color.ToColor();
                    }

                    var series = new BarSeries { Title = key, IsStacked = true, FillColor = color };
                    var items = new List<ColumnContextItem>();
                    for (var stack = 0; stack < _descriptor.Columns.Count; stack++)
                    {
                        // A column's cell for this category is its entry whose CategoryId equals
                        // aux. A column without one still gets a zero-count item, so every series
                        // has one item per column and the stacks stay aligned.
                        var column = _descriptor.Columns[stack].FirstOrDefault(c => c.CategoryId == aux);
                        var item = new ColumnContextItem(column?.GetCount() ?? 0, key, series, color) { CategoryIndex = stack };
                        if (column != null)
                        {
                            // Only items backed by a real column are mapped, so clicks on
                            // zero-count fillers select nothing.
                            _columns[item] = column;
                        }

                        items.Add(item);
                    }

                    series.ItemsSource = items;
                    model.Series.Add(series);
                }

#pragma warning disable CS0618 // the plot model's mouse events are how the chart takes clicks
                model.MouseDown += (s, e) =>
                {
                    // Only a left click that hits one of this chart's mapped items raises the
                    // event.
                    if (e.ChangedButton == OxyMouseButton.Left && e.HitTestResult?.Item is ColumnContextItem item && _columns.TryGetValue(item, out var column))
                    {
                        SelectionChanged(this, new ChartSelectionChangedEventArgs(column.ContextId));
                    }
                };
#pragma warning restore CS0618
                _view.Model = model;
            }

            public Stream ToStream()
            {
                var stream = new MemoryStream();
                new PngExporter { Width = 800, Height = 600 }.Export(_view.Model, stream);
                // The stream is rewound so the caller reads the PNG from its first byte.
                stream.Position = 0;
                return stream;
            }

            public IEnumerable<string> GetOptions() => Enumerable.Empty<string>();

            public void SetOption(string opt, bool value)
            {
            }

            public void SelectContextObjects(IEnumerable<int> indices)
            {
                var selected = new HashSet<int>(indices);
                foreach (var pair in _columns)
                {
                    // Unselected items go back to OrigColor, so each call replaces the previous
                    // highlight; an empty set clears them all.
                    pair.Key.Color = selected.Contains(pair.Value.ContextId) ? OxyColors.Black : pair.Key.OrigColor;
                }

                // The plot is redrawn so the new colours appear; before a model is set, nothing
                // happens.
                _view.Model?.InvalidatePlot(false);
            }

            public List<object> GetActions() => new List<object>();

            public void Dispose()
            {
            }
        }
    }
}
