using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.History;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Options;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Views;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.GapFilling;
using RENDALOR.UoM.Interfaces;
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
        /// The Q2 of the model, once calculated
        /// </summary>
        public double? Q2 { get; private set; }

        public Task<CreateStateResult> ChangeDescriptors(IGapFillingStateList list, IEnumerable<GfDataSourceOptions> descriptors)
        {
            var chosen = descriptors.ToList();
            list.StateEntryOption.XDescriptors = chosen.Select(d => Tuple.Create(d, DataUseOptions.Client)).ToList();
            return MakeStateAsync(list, "Change descriptors");
        }

        public Task<CreateStateResult> BuildModel(IGapFillingStateList list, IEnumerable<GfDataSourceOptions> descriptors, bool restore = false)
        {
            if (descriptors != null)
                list.StateEntryOption.XDescriptors = descriptors.Select(d => Tuple.Create(d, DataUseOptions.Client)).ToList();
            if (restore)
                _removedDataIds.Clear();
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
            parameters.EndpointPath = new List<string>();
            var result = await _client.ExecuteSessionActionAsync<SessionGapFillingStateParameters, SessionGapFillingStateResult>(
                "Intercorrelation", list.Document, list, parameters);
            if (!result.Success)
                throw new InvalidOperationException(result.ErrorMessage);
            result.View.ViewType = EnGfStateViewTypes.Intercorrelation;
            return result.View;
        }

        public Task<CreateStateResult> ChangeGapFillingApproach(IGapFillingStateList list, ToolboxPredictionApproach approach)
        {
            list.StateEntryOption.PredictionOptions.approach = approach;
            return MakeStateAsync(list, "Change approach");
        }

        public Task<CreateStateResult> ChangeUsageOfTargetData(IGapFillingStateList list)
        {
            list.StateEntryOption.PredictionOptions.useTargetData = !list.StateEntryOption.PredictionOptions.useTargetData;
            return MakeStateAsync(list, "Use of target data");
        }

        public Task<CreateStateResult> ChangeConfidenceLevel(IGapFillingStateList list, double confidenceLevel)
        {
            list.StateEntryOption.PredictionOptions.confidenceLevel = confidenceLevel;
            return MakeStateAsync(list, "Level of significance");
        }

        public Task<CreateStateResult> CalculateQ2(IGapFillingStateList list) => MakeStateAsync(list, "Calculate Q2", true);

        public async Task<CreateStateResult> AcceptPrediction(IGapFillingStateList list)
        {
            if (!list.StateInformation.HasPrediction)
                return new CreateStateResult { Success = false, ErrorMessage = "The state has no prediction." };

            var result = await _client.ExecuteSessionActionAsync<SessionAcceptPredictionParameters, SessionAcceptPredictionResult>(
                "Accept prediction", list.Document, list, new SessionAcceptPredictionParameters(list.Document.Id, list.Id,
                    list.TargetChemical.ChemRef.Id, list.StateEntryOption.EndpointPath.ToList(), list.StateInformation.Prediction.Value));
            if (!result.Success)
                return new CreateStateResult { Success = false, ErrorMessage = result.ErrorMessage };

            list.StateInformation.HasAcceptedPrediction = true;
            PredictionAccepted?.Invoke(this, new GapFillListEventArg(list));
            return new CreateStateResult { NewState = list, NewLoadOption = list.StateEntryOption };
        }

        public IResultProducer EntryPertinenceRecord(IGapFillingStateList list) => list.FindResultProducer(list.StateEntryOption.EndpointPath);

        /// <summary>
        /// Has the server make the list's state from its entry options, and takes it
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
                    return new CreateStateResult { Success = false, ErrorMessage = result.ErrorMessage };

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
                Approach = entry.PredictionOptions.approach,
                Neighbours = entry.PredictionOptions.neighbours,
                ConfidenceLevel = entry.PredictionOptions.confidenceLevel,
                UseTargetData = entry.PredictionOptions.useTargetData,
                RemovedDataIds = _removedDataIds.ToList()
            };
        }
    }
}
