/*
 * Builds a stacked column chart from one data series and keeps it as this view's ChartDescriptor.
 * BuildStackedColumnChart groups points into EE_StackedColumn columns by their X value and into
 * EE_Column bins by their Y value. The title is a Spearman correlation summary read from the state
 * list, with a fixed legend as tooltip. FocusPoints then walks the descriptor's context objects
 * and hands the ids of columns holding a chemical to the SelectContextObjects delegate.
 */
namespace Toolbox.UI.WPF.Controls.GapFilling.Charts
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    using Toolbox.Client.Declarations;
    using Toolbox.General.Charts;
    using Toolbox.General.Predictions;
    using Toolbox.UI.WPF.Controls.GapFilling.Charts.EndpointVsEndpoint;
    using Toolbox.UI.WPF.Controls.GapFilling.Models.GapFillingModels;

    using RENDALOR.Localization;

    using RENDALOR.Toolbox.CS.Declarations.Charts;
    using RENDALOR.Toolbox.CS.Declarations.GapFilling.Views;

    using Properties;

    using RENDALOR.UoM.Interfaces;

    public delegate void SelectContextObjectsDelegate(IEnumerable<int> contextIds);

    public class AbstractChartView : GapFillingView
    {
        private string _caption;

        private ChartDescriptor _chartDescriptor;

        private IGapFillingStateList _list;

        private SelectContextObjectsDelegate _selectContextObjects;

        public AbstractChartView(string caption, GfStateViewDataPoints view, IGapFillingStateList list,
                                 EnGfStateViewTypes stateViews, ToolboxPredictionApproach approach) : base(view)
        {
            IsAbstractChart = true;
            Caption = caption;
            // List must be set before BuildStackedColumnChart runs, because the title lookup reads
            // List.StateInformation once a series is found.
            List = list;
            StateViews = stateViews;
            Model = new AbstractChartModel();
            BuildStackedColumnChart(view);
        }

        private string GetCorrelationString(string xAxisTitle)
        {
            // A missing coefficient gives the N/A text. Otherwise the absolute value picks the
            // label, so the sign never affects strength. For example, -0.45 gives 0.45, which
            // fails < 0.4 and passes < 0.6, producing "Spearman coeff. = -0.45 (moderate)"
            // formatted in the current culture.
            var r = List.StateInformation.SpearmanRho(xAxisTitle);
            if (!r.HasValue)
                return "Spearman: N/A";

            double rValue = r.Value;
            double absR = Math.Abs(rValue);

            string strength;
            if (absR < 0.2)
                strength = "very weak";
            else if (absR < 0.4)
                strength = "weak";
            else if (absR < 0.6)
                strength = "moderate";
            else if (absR < 0.8)
                strength = "strong";
            else
                strength = "very strong";

            return $"Spearman coeff. = {rValue:F2} ({strength})";
        }

        /// <summary>
        /// Legend for the bands in GetCorrelationString. Changing a threshold there does not update
        /// this text, so both must be changed together.
        /// </summary>
        private static string GetCorrelationTooltipString()
        {
            var sb = new StringBuilder();
            sb.AppendLine(@"0.00 - 0.19 ""very weak""");
            sb.AppendLine(@"0.20 - 0.39 ""weak""");
            sb.AppendLine(@"0.40 - 0.59 ""moderate""");
            sb.AppendLine(@"0.60 - 0.79 ""strong""");
            sb.AppendLine(@"0.80 - 1.00 ""very strong""");
            return sb.ToString();
        }

        private void BuildStackedColumnChart(GfStateViewDataPoints gfViewByPoints)
        {
            // Only the first series of the List kind is charted. Without one the method returns
            // and ChartDescriptor stays null, which makes FocusPoints do nothing.
            var serie = gfViewByPoints.DataSeries.FirstOrDefault(x => x.ChemListType == EnGfStateViewChemListType.List);
            if (serie == null)
                return;

            // X values are truncated to int and become sorted, distinct column keys; for example,
            // X values 2, 0, 2 give [0, 2].
            var auxIds = serie.Points
                .Select(z => (int)z.X.Value)
                .Distinct()
                .OrderBy(x => x)
                .ToList();

            var columnsDict = new Dictionary<int, EE_StackedColumn>();

            foreach (var auxId in auxIds)
            {
                columnsDict.Add(auxId, new EE_StackedColumn());
            }

            // For BiunivocalSubSet axes only the labels that occur are kept, in key order and
            // without duplicates. Otherwise every X axis label is a category, even one with no
            // points.
            var isStateScatterPlot = gfViewByPoints.XAxis.ValueType == DataValueType.BiunivocalSubSet;
            var chartCategories = isStateScatterPlot ? new List<string>() : gfViewByPoints.XAxis.ValueLines;

            if (isStateScatterPlot)
            {
                foreach (var auxId in auxIds)
                {
                    var auxVal = gfViewByPoints.XAxis.ValueLines[auxId];
                    if (!chartCategories.Contains(auxVal))
                    {
                        chartCategories.Add(auxVal);
                    }
                }
            }

            // Each point goes into the stacked column for its X key and the bin for its Y value.
            // Every X key already has a column, so the indexer cannot miss.
            foreach (var p in serie.Points)
            {
                var auxId = (int)p.X.Value;
                var catId = (int)p.Y.Value;
                columnsDict[auxId].AddPointToBin(catId, p);
            }

            // In the full-axis case, columns line up with category positions. For example, labels
            // a, b, c with keys [0, 2] yield column 0, an empty column, then column 2.
            var chartColumns = isStateScatterPlot
                ? auxIds.Select(x => (ChartStackedColumn)columnsDict[x]).ToList()
                : chartCategories.Select((_, i) => columnsDict.TryGetValue(i, out var col)
                                                       ? (ChartStackedColumn)col
                                                       : (ChartStackedColumn)new EE_StackedColumn())
                                 .ToList();

            _chartDescriptor = new EE_Chart
                                   {
                                       Categories = chartCategories,
                                       AuxCategories = gfViewByPoints.YAxis.ValueLines,
                                       XLabel = gfViewByPoints.XAxis.Variable,
                                       YLabel = gfViewByPoints.YAxis.Variable,
                                       Columns = chartColumns
                                   };
            _chartDescriptor.InitializeContext();

            _chartDescriptor.Title = GetCorrelationString(_chartDescriptor.XLabel);
            _chartDescriptor.TitleTooltip = GetCorrelationTooltipString();
        }

        public string Caption
        {
            get => _caption;
            private set => _caption = value;
        }

        public ChartDescriptor ChartDescriptor
        {
            get => _chartDescriptor;
            private set => _chartDescriptor = value;
        }

        public IGapFillingStateList List
        {
            get => _list;
            set => _list = value;
        }

        public SelectContextObjectsDelegate SelectContextObjects
        {
            get => _selectContextObjects;
            set => _selectContextObjects = value;
        }

        public AbstractChartModel AbstractChartModel => Model as AbstractChartModel;

        public void FocusPoints(Guid chemId)
        {
            if (ChartDescriptor is null || SelectContextObjects is null)
                return;

            List<int> contextIds = new List<int>();
            // Only EE_Column objects are checked. A column is selected when any of its points
            // carries the chemical id, and the list handed on may be empty.
            foreach (IChartContextObject contextObj in ChartDescriptor)
            {
                if (contextObj is EE_Column col)
                {
                    if (col.Points.Any(x => x.ChemId == chemId))
                    {
                        contextIds.Add(contextObj.ContextId);
                    }
                }
            }

            SelectContextObjects(contextIds);
        }
    }
}
