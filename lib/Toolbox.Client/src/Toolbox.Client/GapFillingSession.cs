using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.History;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Options;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Views;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.GapFilling;
using System.Globalization;
using RENDALOR.Toolbox.CS.Declarations.DataFilter;
using RENDALOR.Toolbox.CS.Declarations.ListCreateOptions;
using RENDALOR.Toolbox.CS.Declarations.Qsars.Layout;
using RENDALOR.UoM.Interfaces;
using RENDALOR.UoM.Interfaces.SmoothConvert;
using Toolbox.General.Data;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.GapFilling;
using Toolbox.General.Predictions;

namespace Toolbox.Client
{
    /// <summary>
    /// The gap filling session of the client: each member changes what the list's state is made from and
    /// has the server make the state anew (session call <see cref="SessionGapFillingStateParameters"/>).
    /// </summary>
    public class GapFillingSession : IGapFillingSession
    {
        private readonly IToolboxClient _client;
        private readonly List<int> _removedDataIds = new List<int>();

        public GapFillingSession(IToolboxClient client)
        {
            _client = client;
        }

        public event EventHandler<GapFillListEventArg> InvalidateStateEvent;

        public event EventHandler<GapFillListEventArg> PredictionAccepted;

        public IGapFillingSessionControl ViewControl { get; set; }

        /// <summary>
        /// Gets the Q2 of the model, once calculated.
        /// </summary>
        public double? Q2 { get; private set; }

        public async Task<CreateStateResult> ChangeDescriptors(IGapFillingStateList list, IEnumerable<GfDataSourceOptions> descriptors)
        {
            var chosen = descriptors.ToList();
            var previous = list.StateEntryOption.XDescriptors;
            list.StateEntryOption.XDescriptors = chosen.Select(d => Tuple.Create(d, DataUseOptions.Client)).ToList();
            var result = await MakeStateAsync(list, "Change descriptors");
            if (!result.Success)
            {
                list.StateEntryOption.XDescriptors = previous;
            }

            return result;
        }

        public Task<CreateStateResult> BuildModel(IGapFillingStateList list, IEnumerable<GfDataSourceOptions> descriptors, bool restore = false,
            DataAggregationType? aggregation = null)
        {
            if (aggregation.HasValue)
            {
                SetYAggregation(list, aggregation.Value);
            }

            if (descriptors != null)
            {
                list.StateEntryOption.XDescriptors = descriptors.Select(d => Tuple.Create(d, DataUseOptions.Client)).ToList();
            }

            if (restore)
            {
                _removedDataIds.Clear();
            }

            return MakeStateAsync(list, "Build model");
        }

        public Task<CreateStateResult> RemoveData(IGapFillingStateList list, List<int> dataIds, DataDistribution distribution, GFStateHistoryItem reason)
        {
            _removedDataIds.AddRange(dataIds.Except(_removedDataIds));
            return MakeStateAsync(list, "Remove data");
        }

        public async Task<GfStateView> GetIntercorrelationView(IGapFillingStateList list, Tuple<string, IUnitInfo> x, Tuple<string, IUnitInfo> y, bool withPrediction)
        {
            var parameters = Parameters(list);
            parameters.Descriptors = new List<string> { x.Item1, y.Item1 };
            parameters.DescriptorUnits = new List<string> { x.Item2?.Unit ?? string.Empty, y.Item2?.Unit ?? string.Empty };
            parameters.EndpointPath = new List<string>();
            var result = await _client.ExecuteSessionActionAsync<SessionGapFillingStateParameters, SessionGapFillingStateResult>(
                "Intercorrelation", list.Document, list, parameters);
            if (!result.Success)
            {
                throw new InvalidOperationException(result.ErrorMessage);
            }

            result.View.ViewType = EnGfStateViewTypes.Intercorrelation;
            return result.View;
        }

        public async Task<CreateStateResult> ChangeGapFillingApproach(IGapFillingStateList list, ToolboxPredictionApproach approach)
        {
            var previous = list.StateEntryOption.PredictionOptions.approach;
            list.StateEntryOption.PredictionOptions.approach = approach;
            var result = await MakeStateAsync(list, "Change approach");
            if (!result.Success)
            {
                list.StateEntryOption.PredictionOptions.approach = previous;
            }

            return result;
        }

        public Task<CreateStateResult> ChangeUsageOfTargetData(IGapFillingStateList list)
        {
            list.StateEntryOption.PredictionOptions.useTargetData = !(list.StateEntryOption.PredictionOptions.useTargetData ?? false);
            return MakeStateAsync(list, "Use of target data");
        }

        public Task<CreateStateResult> ChangeConfidenceLevel(IGapFillingStateList list, double confidenceLevel)
        {
            list.StateEntryOption.PredictionOptions.confidenceLevel = confidenceLevel;
            return MakeStateAsync(list, "Level of significance");
        }

        public async Task<string> CalculateQ2(IGapFillingStateList list)
        {
            var result = await MakeStateAsync(list, "Calculate Q2", true);
            if (!result.Success)
            {
                return result.ErrorMessage;
            }

            var index = list.StateInformation.StatisticsNames.IndexOf("Q2");
            Q2 = index < 0 ? null : double.Parse(list.StateInformation.StatisticsValues[index], CultureInfo.InvariantCulture);
            return index < 0 ? "Q2 is calculated for a trend of four data points at least." : null;
        }

        public async Task<CreateStateResult> AcceptPrediction(IGapFillingStateList list)
        {
            if (!list.StateInformation.HasPrediction)
            {
                return new CreateStateResult { Success = false, ErrorMessage = "The state has no prediction." };
            }

            var result = await _client.ExecuteSessionActionAsync<SessionAcceptPredictionParameters, SessionAcceptPredictionResult>(
                "Accept prediction", list.Document, list, new SessionAcceptPredictionParameters(list.Document.Id, list.Id,
                    list.TargetChemical.ChemRef.Id, list.StateEntryOption.EndpointPath.ToList(), list.StateInformation.Prediction.Value)
                { Approach = list.StateEntryOption.PredictionOptions.approach });
            if (!result.Success)
            {
                return new CreateStateResult { Success = false, ErrorMessage = result.ErrorMessage };
            }

            list.StateInformation.HasAcceptedPrediction = true;
            list.StateInformation.PredictionId = result.PredictionId;
            PredictionAccepted?.Invoke(this, new GapFillListEventArg(list));
            return new CreateStateResult { NewState = list, NewLoadOption = list.StateEntryOption };
        }

        public IResultProducer EntryPertinenceRecord(IGapFillingStateList list) => list.FindResultProducer(list.StateEntryOption.EndpointPath);

        public bool IsIntern => false;

        public SubcategorizationOptionsItem ActiveSubCategoryItem { get; private set; }

        public Task<CreateStateResult> ChangeNumberOfAnalogues(IGapFillingStateList list, int neighbours)
        {
            list.StateEntryOption.PredictionOptions.neighbours = neighbours;
            return MakeStateAsync(list, "Number of analogues");
        }

        public Task<CreateStateResult> ChangeQsarEquation(IGapFillingStateList list, bool useRecalcEquation)
        {
            list.StateInformation.EquationOption.useRecalcEquation = useRecalcEquation;
            if (list.StateEntryOption.PredictionOptions.approachOptions is GFExternalQsarOptions external)
            {
                external.UseOriginalEquation = !useRecalcEquation;
            }

            return MakeStateAsync(list, "QSAR equation");
        }

        public Task<CreateStateResult> ChangeYDataUsage(IGapFillingStateList list, DataAggregationType aggregation)
        {
            SetYAggregation(list, aggregation);
            return MakeStateAsync(list, "Data usage");
        }

        public async Task<CreateStateResult> CreateBins(IGapFillingStateList list, GfBinnedDataSourceOptions xBins, GfBinnedDataOptions yBins)
        {
            var result = await MakeStateAsync(list, "Create bins");
            if (!result.Success)
            {
                return result;
            }

            list.StateEntryOption.BinState = true;
            _bins = view =>
            {
                if (xBins != null)
                {
                    Bin(view.XAxis, view.DataSeries.SelectMany(s => s.Points), xBins.FamilyGroup, xBins.BinnedFamily, xBins.Unit, p => p.X, (p, v) => p.X = v);
                }

                if (yBins != null)
                {
                    Bin(view.YAxis, view.DataSeries.SelectMany(s => s.Points), yBins.FamilyGroup, yBins.BinnedFamily, yBins.Unit, p => p.Y, (p, v) => p.Y = v);
                }

                view.Prediction = null;
            };
            var binned = list.GfView?.OfType<GfStateViewDataPoints>().FirstOrDefault();
            if (binned != null)
            {
                _bins(binned);
                list.GfView = new List<GfStateView> { binned };
            }

            InvalidateStateEvent?.Invoke(this, new GapFillListEventArg(list));
            return result;
        }

        public Task<CreateStateResult> CreateCopyFrom(IGapFillingStateList list, bool simulateNextSelectionStep = false, ToolboxPredictionApproach? resetApproach = null)
        {
            if (resetApproach.HasValue)
            {
                list.StateEntryOption.PredictionOptions.approach = resetApproach.Value;
            }

            return MakeStateAsync(list, "Copy of the state");
        }

        public void EmptyStates(IGapFillingStateList list) => _removedDataIds.Clear();

        public async Task<IReadOnlyList<Guid>> GetPointsByDescriptorRange(IGapFillingStateList list, Tuple<string, IUnitInfo, string> descriptor, double minimum, double maximum)
        {
            var result = await _client.ExecuteSessionActionAsync<SessionDescriptorValuesParameters, SessionDescriptorValuesResult>(
                "Descriptor values", list.Document, list, new SessionDescriptorValuesParameters(list.Document.Id, list.Id, descriptor.Item1) { Unit = descriptor.Item2?.Unit ?? string.Empty });
            if (!result.Success)
            {
                throw new InvalidOperationException(result.ErrorMessage);
            }

            return result.Values.Where(v => v.Value >= minimum && v.Value <= maximum).Select(v => v.Key).ToList();
        }

        public Task<CreateStateResult> ModifyPointSelection(IGapFillingStateList list) => MakeStateAsync(list, "Point selection");

        public async Task<bool> SaveToolboxQsar(IGapFillingStateList list, ToolboxQsarEditorLayout layout)
        {
            var result = await _client.ExecuteSessionActionAsync<SessionSaveQsarParameters, SessionSaveQsarResult>(
                "Save QSAR", list.Document, list, new SessionSaveQsarParameters(list.Document.Id, list.Id, layout.QmrfData.Caption, Parameters(list)));
            return result.Success;
        }

        public Task<CreateStateResult> SelectEndpointDescriptor(IGapFillingStateList list, object query, IReadOnlyList<string> endpointPath, DataFilterOptions options)
        {
            var descriptor = new GfDataSourceOptions(EnGfDataSourceType.Descriptor, string.Join("#", endpointPath), new GfDataOptions(options?.SelectedUnit))
            {
                DataUseType = (long)DataUseOptions.EndpointView
            };
            list.StateEntryOption.XDescriptors = new List<Tuple<GfDataSourceOptions, DataUseOptions>> { Tuple.Create(descriptor, DataUseOptions.EndpointView) };
            return MakeStateAsync(list, "Endpoint descriptor");
        }

        public async Task<CreateStateResult> SetDomainEndpoint(IResultProducer endpoint, IGapFillingStateList list, bool rebuild)
        {
            list.StateEntryOption.DomainEndpointPath = endpoint?.FullPath?.ToList() ?? new List<string>();
            return rebuild ? await MakeStateAsync(list, "Domain endpoint") : new CreateStateResult { NewState = list, NewLoadOption = list.StateEntryOption };
        }

        public Task<Tuple<IUnitInfo, List<string>>> SetUnitsInFigureTitle(IGapFillingStateList list, FromConvertTo conversion)
        {
            var value = conversion.Convert(list.StateInformation.Prediction);
            var titles = new List<string>
            {
                value.HasValue ? string.Format(CultureInfo.InvariantCulture, "Prediction: {0:G4} {1}", value.Value, conversion.To.Unit) : "Prediction: N/A"
            };
            return Task.FromResult(Tuple.Create(conversion.To, titles));
        }

        public void SwitchActiveSubCategoryItem(SubcategorizationOptionsItem item) => ActiveSubCategoryItem = item;

        public async Task<IReadOnlyList<GfStateView>> MakeViewsAsync(IGapFillingStateList list, GfViewsOptions options)
        {
            if (list.GfView != null)
            {
                return list.GfView;
            }

            var result = await _client.ExecuteSessionActionAsync<SessionGapFillingStateParameters, SessionGapFillingStateResult>(
                "Views", list.Document, list, Parameters(list));
            if (!result.Success)
            {
                throw new InvalidOperationException(result.ErrorMessage);
            }

            var view = result.View;
            if (list.StateEntryOption.BinState && _bins != null)
            {
                _bins(view);
            }

            list.GfView = new List<GfStateView> { view };
            return list.GfView;
        }

        /// <summary>
        /// Puts the values of a view into the bins of the state (set when the bins were made).
        /// </summary>
        private Action<GfStateViewDataPoints> _bins;

        private static void SetYAggregation(IGapFillingStateList list, DataAggregationType aggregation)
        {
            var entry = list.StateEntryOption;
            entry.YDataOptions ??= new GfDataSourceOptions(EnGfDataSourceType.Descriptor, entry.EndpointPath.LastOrDefault(), new GfDataOptions());
            entry.YDataOptions.DataOptions.AggregationType = aggregation;
            entry.CalcOptions.DataAggregationType = aggregation;
            list.StateInformation.DataAggregationType = aggregation;
        }

        /// <summary>
        /// Puts the values of an axis into the bins of a custom family: each value becomes the index of its bin's label.
        /// </summary>
        private static void Bin(GfStateViewAxis axis, IEnumerable<GfStateViewDataPoint> points, IFamilyGroup group, ICustomFamily family,
            IUnitInfo unit, Func<GfStateViewDataPoint, double?> get, Action<GfStateViewDataPoint, double?> set)
        {
            var transformation = (group as CustomFamilyGroup)?.Transformations.FirstOrDefault(t => t.To == family);
            var labels = (family as IQualitativeFamily)?.Units.ToList();
            if (transformation == null || labels == null)
            {
                return;
            }

            foreach (var point in points.ToList())
            {
                var value = get(point);
                var label = value.HasValue ? transformation.Transform(value.Value, unit) : null;
                set(point, label == null ? null : labels.IndexOf(label));
            }

            axis.ValueType = DataValueType.OrderedSet;
            axis.ValueLines = labels.Select(l => l.Unit).ToList();
        }

        /// <summary>
        /// Has the server make the list's state from its entry options, and takes it.
        /// </summary>
        internal async Task<CreateStateResult> MakeStateAsync(IGapFillingStateList list, string caption, bool calculateQ2 = false)
        {
            var stateList = (GapFillingStateList)list;
            stateList.RunningTaskName = caption;
            try
            {
                var parameters = Parameters(list);
                parameters.CalculateQ2 = calculateQ2;
                var result = await _client.ExecuteSessionActionAsync<SessionGapFillingStateParameters, SessionGapFillingStateResult>(
                    caption, list.Document, list, parameters);
                if (!result.Success)
                {
                    return new CreateStateResult { Success = false, ErrorMessage = result.ErrorMessage };
                }

                stateList.Apply(result);
                InvalidateStateEvent?.Invoke(this, new GapFillListEventArg(list));
                return new CreateStateResult { NewState = list, NewLoadOption = list.StateEntryOption };
            }
            finally
            {
                stateList.RunningTaskName = null;
            }
        }

        private SessionGapFillingStateParameters Parameters(IGapFillingStateList list)
        {
            var entry = list.StateEntryOption;
            return new SessionGapFillingStateParameters(list.Document.Id, list.Id)
            {
                TargetId = list.TargetChemical.ChemRef.Id,
                EndpointPath = entry.EndpointPath.ToList(),
                Descriptors = entry.XDescriptors.Select(d => d.Item1.Name).ToList(),
                DescriptorUnits = entry.XDescriptors.Select(d => d.Item1.Unit?.Unit ?? string.Empty).ToList(),
                Approach = entry.PredictionOptions.approach,
                Aggregation = entry.YDataOptions?.AggregationType ?? DataAggregationType.None,
                DomainEndpointPath = entry.DomainEndpointPath.ToList(),
                Neighbours = entry.PredictionOptions.neighbours,
                ConfidenceLevel = entry.PredictionOptions.confidenceLevel,
                UseTargetData = entry.PredictionOptions.useTargetData ?? false,
                RemovedDataIds = _removedDataIds.ToList()
            };
        }
    }
}
