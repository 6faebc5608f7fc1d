// Stands in for the Toolbox server: the gap filling states. The points of a state are the list's chemicals'
// descriptor values (the store's "descriptors") against their data on the endpoint; a read-across predicts the
// target's value as the mean of the k points nearest to it by the descriptor, a trend analysis from the
// least-squares line through the points.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using RENDALOR.Math.Regression.SimpleLinear;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Views;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.GapFilling;
using Toolbox.General.Helper;
using Toolbox.General.Data;
using Toolbox.General.Predictions;

namespace ToolboxServer
{
    public partial class ToolboxServer
    {
        private Dictionary<string, Dictionary<long, double>> _descriptors;

        private SessionGapFillingStateResult Answer(SessionGapFillingStateParameters parameters)
        {
            if (!_documents.TryGetValue(parameters.DocumentId, out var document))
            {
                return Failed(new SessionGapFillingStateResult(), $"There is no document {parameters.DocumentId}.");
            }

            var list = document.Lists.FirstOrDefault(l => l.Id == parameters.ListId);
            if (list == null)
            {
                return Failed(new SessionGapFillingStateResult(), $"The document has no list {parameters.ListId}.");
            }

            if (parameters.Descriptors.Count == 0)
            {
                return Failed(new SessionGapFillingStateResult(), "The gap filling has no descriptor.");
            }

            var missing = parameters.Descriptors.FirstOrDefault(d => DescriptorValues(d) == null);
            if (missing != null)
            {
                return Failed(new SessionGapFillingStateResult(), $"There is no descriptor {missing}.");
            }

            var units = parameters.Descriptors.Select((d, i) => parameters.DescriptorUnits.ElementAtOrDefault(i) ?? string.Empty).ToList();
            var descriptorValues = parameters.Descriptors.Select((d, i) => DescriptorValues(d, units[i])).ToList();
            var unconverted = descriptorValues.IndexOf(null);
            if (unconverted >= 0)
            {
                return Failed(new SessionGapFillingStateResult(), $"{parameters.Descriptors[unconverted]} cannot be given in {units[unconverted]}.");
            }

            var chemicals = list.Chemicals.Select(c => Store.Find(c.Id)).Where(c => c != null).ToList();
            if (parameters.DomainEndpointPath.Count > 0)
            {
                // the applicability domain: the chemicals that have data on the domain's endpoint
                var domain = Store.Endpoints.FirstOrDefault(e => e.Path.SequenceEqual(parameters.DomainEndpointPath));
                if (domain == null)
                {
                    return Failed(new SessionGapFillingStateResult(), $"There is no endpoint {string.Join("#", parameters.DomainEndpointPath)}.");
                }

                chemicals = chemicals.Where(c => c.Data.ContainsKey(domain.Key)).ToList();
            }
            var target = Store.Find(parameters.TargetId);
            if (target == null)
            {
                return Failed(new SessionGapFillingStateResult(), "The target chemical is not known.");
            }

            // One descriptor against another (intercorrelation): no endpoint
            if (parameters.EndpointPath.Count == 0)
            {
                return Intercorrelation(chemicals, target, parameters.Descriptors, descriptorValues, units);
            }

            var endpoint = Store.Endpoints.FirstOrDefault(e => e.Path.SequenceEqual(parameters.EndpointPath));
            if (endpoint == null)
            {
                return Failed(new SessionGapFillingStateResult(), $"There is no endpoint {string.Join("#", parameters.EndpointPath)}.");
            }

            var x = descriptorValues[0];
            var points = new List<GfStateViewDataPoint>();
            foreach (var chemical in chemicals.Where(c => parameters.UseTargetData || c.Id != target.Id))
            {
                if (!x.TryGetValue(chemical.Cas, out var xValue) || !chemical.Data.TryGetValue(endpoint.Key, out var values))
                {
                    continue;
                }

                for (var i = 0; i < values.Count; i++)
                {
                    var dataId = DataId(chemical, i);
                    if (values[i].Type is not (JTokenType.Float or JTokenType.Integer) || parameters.RemovedDataIds.Contains(dataId))
                    {
                        continue;
                    }

                    points.Add(new GfStateViewDataPoint { X = xValue, Y = (double)values[i], ChemId = chemical.Id, CalcEntryId = dataId, DataIds = new List<int> { dataId } });
                }
            }

            points = Aggregated(points, parameters.Aggregation);
            if (points.Count == 0)
            {
                return Failed(new SessionGapFillingStateResult(), "The chemicals of the list have no data on the endpoint.");
            }

            if (!x.TryGetValue(target.Cas, out var targetX))
            {
                return Failed(new SessionGapFillingStateResult(), $"The target has no value of {parameters.Descriptors[0]}.");
            }

            var result = new SessionGapFillingStateResult
            {
                RemainingDataIds = points.Select(p => p.CalcEntryId).ToList(),
                XYCorrelation = parameters.Descriptors.Select((d, i) => i).ToDictionary(i => parameters.Descriptors[i], i => Correlation(points, descriptorValues[i])),
                SpearmanCorrelations = parameters.Descriptors.Select((d, i) => i).ToDictionary(i => parameters.Descriptors[i], i => Spearman(points, descriptorValues[i]))
            };

            if (parameters.Approach == ToolboxPredictionApproach.TrendAnalysis)
            {
                TrendAnalysis(points, targetX, parameters, result);
            }
            else
            {
                ReadAcross(points, targetX, parameters.Neighbours, result);
            }

            if (!result.Success)
            {
                return result;
            }

            _gapFillingStates[(parameters.DocumentId, parameters.ListId)] = (parameters, result);
            result.ModelChemicalIds = points.Where(p => parameters.Approach == ToolboxPredictionApproach.TrendAnalysis || p.IsPredictedAnalogue)
                .Select(p => p.ChemId).Distinct().ToList();

            // the axes leave a tenth of the values' range on each side of the points and the prediction
            var xs = points.Select(p => p.X.Value).Append(targetX).ToList();
            var ys = points.Select(p => p.Y.Value).Append(result.Prediction.Value).ToList();
            double xMargin = (xs.Max() - xs.Min()) / 10, yMargin = (ys.Max() - ys.Min()) / 10;
            result.View = new GfStateViewDataPoints
            {
                ViewType = EnGfStateViewTypes.Prediction,
                Approach = parameters.Approach,
                Caption = $"{string.Join(" / ", endpoint.Path.TakeLast(2))}: {(parameters.Approach == ToolboxPredictionApproach.TrendAnalysis ? "trend analysis" : "read-across")}",
                XAxis = new GfStateViewAxis { Variable = parameters.Descriptors[0], ScaleOrUnit = units[0] },
                YAxis = new GfStateViewAxis { Variable = endpoint.Path.Last(), ScaleOrUnit = endpoint.Unit },
                XMin = xs.Min() - xMargin,
                XMax = xs.Max() + xMargin,
                YMin = ys.Min() - yMargin,
                YMax = ys.Max() + yMargin,
                DataSeries = { new GfStateViewDataPointsSerie { Caption = "Analogues", ChemListType = EnGfStateViewChemListType.CalcEntry, Points = points } },
                Prediction = new GfStateViewDataPoint { X = targetX, Y = result.Prediction, ChemId = target.Id }
            };
            return result;
        }

        /// <summary>
        /// The values of a descriptor for the chemicals of a list.
        /// </summary>
        private SessionDescriptorValuesResult Answer(SessionDescriptorValuesParameters parameters)
        {
            if (!_documents.TryGetValue(parameters.DocumentId, out var document) || document.Lists.All(l => l.Id != parameters.ListId))
            {
                return Failed(new SessionDescriptorValuesResult(), $"There is no list {parameters.ListId}.");
            }

            var values = DescriptorValues(parameters.Descriptor, parameters.Unit);
            if (values == null)
            {
                return Failed(new SessionDescriptorValuesResult(), DescriptorValues(parameters.Descriptor) == null
                    ? $"There is no descriptor {parameters.Descriptor}." : $"{parameters.Descriptor} cannot be given in {parameters.Unit}.");
            }

            var list = document.Lists.First(l => l.Id == parameters.ListId);
            return new SessionDescriptorValuesResult
            {
                Values = list.Chemicals.Select(c => Store.Find(c.Id)).Where(c => c != null && values.ContainsKey(c.Cas)).ToDictionary(c => c.Id, c => values[c.Cas])
            };
        }

        /// <summary>
        /// Saves the model of a state as a QSAR under its caption: the state must predict.
        /// </summary>
        private SessionSaveQsarResult Answer(SessionSaveQsarParameters parameters)
        {
            if (string.IsNullOrWhiteSpace(parameters.Caption))
            {
                return Failed(new SessionSaveQsarResult(), "A QSAR needs a caption.");
            }

            if (Store.Qsars.Contains(parameters.Caption) || _savedQsars.ContainsKey(parameters.Caption))
            {
                return Failed(new SessionSaveQsarResult(), $"There is a QSAR {parameters.Caption} already.");
            }

            var state = Answer(parameters.State);
            if (!state.Success || !state.Prediction.HasValue)
            {
                return Failed(new SessionSaveQsarResult(), state.Success ? "The state has no prediction." : state.ErrorMessage);
            }

            _savedQsars[parameters.Caption] = parameters.State;
            return new SessionSaveQsarResult();
        }

        /// <summary>
        /// The QSARs saved from gap filling states: caption -> the state they were made from.
        /// </summary>
        private readonly Dictionary<string, SessionGapFillingStateParameters> _savedQsars = new Dictionary<string, SessionGapFillingStateParameters>();

        /// <summary>
        /// The categories a profiler of the store gives the chemicals from their functional groups, each once.
        /// </summary>
        private SessionGetCategoryOfResult Answer(SessionGetCategoryOfParameters parameters)
        {
            var profiler = Find(Profiles.Keys.Intersect(Store.Profilers), parameters.ProfilerId);
            if (profiler == null)
            {
                return Failed(new SessionGetCategoryOfResult(), "There is no such profiler.");
            }

            var unknown = parameters.ChemicalIds.FirstOrDefault(id => FindChemical(id) == null);
            if (unknown != Guid.Empty)
            {
                return Failed(new SessionGetCategoryOfResult(), NoChemical(unknown));
            }

            return new SessionGetCategoryOfResult { Categories = parameters.ChemicalIds.SelectMany(id => Categories(profiler, FindChemical(id))).Distinct().ToList() };
        }

        private SessionAcceptPredictionResult Answer(SessionAcceptPredictionParameters parameters)
        {
            var endpoint = Store.Endpoints.FirstOrDefault(e => e.Path.SequenceEqual(parameters.EndpointPath));
            if (endpoint == null || Store.Find(parameters.TargetId) == null)
            {
                return Failed(new SessionAcceptPredictionResult(), "The target or the endpoint is not known.");
            }

            // the prediction becomes the target's data on the endpoint (the data matrix shows it), of the approach's data type
            var data = new ToolboxData(parameters.Value, DataQualifier.None, UnitOperations.FamilyGroup.Unit(endpoint.Unit));
            var dataType = parameters.Approach == ToolboxPredictionApproach.TrendAnalysis ? DataType.PredictionTrendAnalysis : DataType.PredictionReadAcross;
            _predictionStates[_nextPredictionId] = _gapFillingStates.GetValueOrDefault((parameters.DocumentId, parameters.ListId));
            _predictions.Add(new SessionPrediction
            {
                Id = _nextPredictionId++,
                ChemicalId = parameters.TargetId,
                Endpoint = endpoint,
                Data = new PredictedData(data, _nextPredictionId - 1, dataType),
                Text = "Gap filling"
            });
            return new SessionAcceptPredictionResult { PredictionId = _nextPredictionId - 1 };
        }

        /// <summary>
        /// The mean of the endpoint values of the k points nearest to the target by the descriptor.
        /// </summary>
        private static void ReadAcross(List<GfStateViewDataPoint> points, double targetX, int neighbours, SessionGapFillingStateResult result)
        {
            var nearest = points.OrderBy(p => Math.Abs(p.X.Value - targetX)).Take(Math.Max(1, neighbours)).ToList();
            foreach (var point in nearest)
            {
                point.IsPredictedAnalogue = true;
            }

            result.Prediction = nearest.Average(p => p.Y.Value);
            result.StatisticsNames = new List<string> { "Data points", "Analogues", "Minimum", "Maximum" };
            result.StatisticsValues = new List<string> { Text(points.Count), Text(nearest.Count), Text(nearest.Min(p => p.Y.Value)), Text(nearest.Max(p => p.Y.Value)) };
        }

        /// <summary>
        /// The value of the least-squares line at the target, with the line's statistics (and Q2 when asked).
        /// </summary>
        private static void TrendAnalysis(List<GfStateViewDataPoint> points, double targetX, SessionGapFillingStateParameters parameters, SessionGapFillingStateResult result)
        {
            if (points.Select(p => p.X).Distinct().Count() < 2)
            {
                Failed(result, "A trend needs data points at two descriptor values at least.");
                return;
            }

            var (intercept, slope) = Fit(points);
            var mean = points.Average(p => p.Y.Value);
            var total = points.Sum(p => Math.Pow(p.Y.Value - mean, 2));
            var residual = points.Sum(p => Math.Pow(p.Y.Value - (intercept + slope * p.X.Value), 2));
            result.Prediction = intercept + slope * targetX;
            result.StatisticsNames = new List<string> { "Data points", "Intercept", "Slope", "R2" };
            result.StatisticsValues = new List<string> { Text(points.Count), Text(intercept), Text(slope), Text(total > 0 ? 1 - residual / total : 1) };

            if (parameters.CalculateQ2 && points.Count > 3 && total > 0)
            {
                // leave-one-out: each point predicted by the line through the others (a fit needs more points than its two parameters)
                var press = points.Sum(p =>
                {
                    var (a, b) = Fit(points.Where(o => o != p).ToList());
                    return Math.Pow(p.Y.Value - (a + b * p.X.Value), 2);
                });
                result.StatisticsNames.Add("Q2");
                result.StatisticsValues.Add(Text(1 - press / total));
            }
        }

        private static (double Intercept, double Slope) Fit(List<GfStateViewDataPoint> points)
        {
            var regression = new SimpleLinearRegression();
            var x = new double[1, points.Count];
            for (var i = 0; i < points.Count; i++)
            {
                x[0, i] = points[i].X.Value;
            }

            regression.Reset(points.Select(p => p.Y.Value).ToArray(), x);
            return (regression.ModelInterceptValue(), regression.ModelParamValueForPredictor(0));
        }

        private static SessionGapFillingStateResult Intercorrelation(List<StoreChemical> chemicals, StoreChemical target, List<string> descriptors,
            List<Dictionary<long, double>> values, List<string> units)
        {
            if (descriptors.Count < 2)
            {
                return Failed(new SessionGapFillingStateResult(), "An intercorrelation needs two descriptors.");
            }

            var x = values[0];
            var y = values[1];
            var points = chemicals.Where(c => x.ContainsKey(c.Cas) && y.ContainsKey(c.Cas))
                .Select(c => new GfStateViewDataPoint { X = x[c.Cas], Y = y[c.Cas], ChemId = c.Id, IsPredictedTarget = c.Id == target.Id })
                .ToList();
            return new SessionGapFillingStateResult
            {
                View = new GfStateViewDataPoints
                {
                    ViewType = EnGfStateViewTypes.Intercorrelation,
                    XAxis = new GfStateViewAxis { Variable = descriptors[0], ScaleOrUnit = units[0] },
                    YAxis = new GfStateViewAxis { Variable = descriptors[1], ScaleOrUnit = units[1] },
                    DataSeries = { new GfStateViewDataPointsSerie { Caption = "Chemicals", ChemListType = EnGfStateViewChemListType.List, Points = points } }
                }
            };
        }

        /// <summary>
        /// The number of points that have a value of the descriptor, and the Pearson correlation of those values with the endpoint's.
        /// </summary>
        private Tuple<int, double?> Correlation(List<GfStateViewDataPoint> points, Dictionary<long, double> descriptor)
        {
            var pairs = points.Select(p => (Chemical: Store.Find(p.ChemId), p.Y.Value))
                .Where(p => descriptor.ContainsKey(p.Chemical.Cas))
                .Select(p => (X: descriptor[p.Chemical.Cas], Y: p.Value)).ToList();
            if (pairs.Count < 2)
            {
                return Tuple.Create(pairs.Count, (double?)null);
            }

            double mx = pairs.Average(p => p.X), my = pairs.Average(p => p.Y);
            var sxy = pairs.Sum(p => (p.X - mx) * (p.Y - my));
            var sxx = pairs.Sum(p => (p.X - mx) * (p.X - mx));
            var syy = pairs.Sum(p => (p.Y - my) * (p.Y - my));
            return Tuple.Create(pairs.Count, sxx > 0 && syy > 0 ? sxy / Math.Sqrt(sxx * syy) : (double?)null);
        }

        /// <summary>
        /// The Spearman rank correlation of the descriptor's values with the endpoint's (the Pearson correlation of their ranks).
        /// </summary>
        private double? Spearman(List<GfStateViewDataPoint> points, Dictionary<long, double> descriptor)
        {
            var pairs = points.Select(p => (Chemical: Store.Find(p.ChemId), Y: p.Y.Value))
                .Where(p => descriptor.ContainsKey(p.Chemical.Cas)).Select(p => (X: descriptor[p.Chemical.Cas], p.Y)).ToList();
            if (pairs.Count < 2)
            {
                return null;
            }

            var xRanks = Ranks(pairs.Select(p => p.X).ToList());
            var yRanks = Ranks(pairs.Select(p => p.Y).ToList());
            double mx = xRanks.Average(), my = yRanks.Average();
            var sxy = xRanks.Zip(yRanks, (a, b) => (a - mx) * (b - my)).Sum();
            var sxx = xRanks.Sum(a => (a - mx) * (a - mx));
            var syy = yRanks.Sum(b => (b - my) * (b - my));
            return sxx > 0 && syy > 0 ? sxy / Math.Sqrt(sxx * syy) : null;
        }

        /// <summary>
        /// The ranks of the values (1 for the lowest; tied values get the mean of their ranks).
        /// </summary>
        private static List<double> Ranks(List<double> values)
        {
            var order = values.Select((v, i) => (Value: v, Index: i)).OrderBy(p => p.Value).ToList();
            var ranks = new double[values.Count];
            for (var i = 0; i < order.Count;)
            {
                var j = i;
                while (j + 1 < order.Count && order[j + 1].Value == order[i].Value)
                {
                    j++;
                }

                for (var k = i; k <= j; k++)
                {
                    ranks[order[k].Index] = (i + j) / 2.0 + 1;
                }

                i = j + 1;
            }

            return ranks.ToList();
        }

        /// <summary>
        /// The points of each chemical put together into one by the aggregation (None: each value stays a point).
        /// </summary>
        private static List<GfStateViewDataPoint> Aggregated(List<GfStateViewDataPoint> points, DataAggregationType aggregation)
        {
            if (aggregation == DataAggregationType.None)
            {
                return points;
            }

            return points.GroupBy(p => p.ChemId).Select(g =>
            {
                var ys = g.Select(p => p.Y.Value).OrderBy(v => v).ToList();
                double y = aggregation switch
                {
                    DataAggregationType.Minimal => ys.First(),
                    DataAggregationType.Maximal => ys.Last(),
                    DataAggregationType.GeometricMean => Math.Exp(ys.Average(Math.Log)),
                    DataAggregationType.Median => ys.Count % 2 == 1 ? ys[ys.Count / 2] : (ys[ys.Count / 2 - 1] + ys[ys.Count / 2]) / 2,
                    _ => ys.Average()
                };
                var first = g.First();
                return new GfStateViewDataPoint { X = first.X, Y = y, ChemId = first.ChemId, CalcEntryId = first.CalcEntryId, DataIds = g.SelectMany(p => p.DataIds).ToList() };
            }).ToList();
        }

        /// <summary>
        /// The values of a descriptor (CAS -> value): a descriptor of the store, one of the store's other calculators
        /// calculated for its chemicals, or the first numeric data of the chemicals on an endpoint given by its path
        /// joined by '#'; null when there is none.
        /// </summary>
        private Dictionary<long, double> DescriptorValues(string descriptor)
        {
            if (Descriptors.TryGetValue(descriptor, out var values))
            {
                return values;
            }

            if (Store.Calculators.Contains(descriptor))
            {
                return Store.Chemicals.ToDictionary(c => c.Cas, c => Calculated(descriptor, c));
            }

            var endpoint = Store.Endpoints.FirstOrDefault(e => string.Join("#", e.Path) == descriptor);
            if (endpoint == null)
            {
                return null;
            }

            return Store.Chemicals
                .Where(c => c.Data.TryGetValue(endpoint.Key, out var data) && data.Any(v => v.Type is JTokenType.Float or JTokenType.Integer))
                .ToDictionary(c => c.Cas, c => (double)c.Data[endpoint.Key].First(v => v.Type is JTokenType.Float or JTokenType.Integer));
        }

        /// <summary>
        /// The values of a descriptor converted to the unit (empty: in its own unit, a calculator's or the endpoint's);
        /// null when there is no such descriptor or its values cannot be given in the unit.
        /// </summary>
        private Dictionary<long, double> DescriptorValues(string descriptor, string unit)
        {
            var values = DescriptorValues(descriptor);
            if (values == null || string.IsNullOrEmpty(unit))
            {
                return values;
            }

            var endpoint = Store.Endpoints.FirstOrDefault(e => string.Join("#", e.Path) == descriptor);
            var from = Store.Calculators.Contains(descriptor) ? CalculatorUnit(descriptor) : UnitOperations.FamilyGroup.Unit(endpoint?.Unit);
            var to = UnitOperations.FamilyGroup.Unit(unit);
            var converted = values.ToDictionary(v => v.Key, v => from.ConvertTo(v.Value, to, Store.Chemicals.First(c => c.Cas == v.Key).Smiles));
            return converted.Values.Any(v => v == null) ? null : converted.ToDictionary(v => v.Key, v => v.Value.Value);
        }

        /// <summary>
        /// The id of a chemical's value on an endpoint: stable from one state to the next.
        /// </summary>
        private int DataId(StoreChemical chemical, int valueIndex) => (Store.Chemicals.ToList().IndexOf(chemical) + 1) * 1000 + valueIndex;

        private static string Text(double value) => value.ToString("G6", System.Globalization.CultureInfo.InvariantCulture);

        /// <summary>
        /// Gets the descriptor values of the store: descriptor name -> (CAS -> value).
        /// </summary>
        private Dictionary<string, Dictionary<long, double>> Descriptors => _descriptors ??= LoadDescriptors();

        private Dictionary<string, Dictionary<long, double>> LoadDescriptors()
        {
            var descriptors = (JObject)Store.Source["descriptors"];
            return descriptors.Properties().ToDictionary(d => d.Name,
                d => ((JObject)d.Value).Properties().ToDictionary(c => long.Parse(c.Name), c => (double)c.Value));
        }
    }
}
