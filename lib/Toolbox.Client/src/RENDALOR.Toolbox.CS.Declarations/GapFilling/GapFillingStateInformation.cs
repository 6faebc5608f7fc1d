using System;
using System.Collections.Generic;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.EntryOptions;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Options;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Outcome;

namespace RENDALOR.Toolbox.CS.Declarations.GapFilling
{
    /// <summary>
    /// State of a gap filling (data gap filling list).
    /// </summary>
    public class GapFillingStateInformation
    {
        /// <summary>
        /// What the state was made from
        /// </summary>
        public GFStateEntryOptions StateEntryOption { get; set; }

        public GfPredictionOptions PredictionOptions => StateEntryOption?.PredictionOptions;

        /// <summary>
        /// The predicted value of the target, or null
        /// </summary>
        public double? Prediction { get; set; }

        public bool HasPrediction => Prediction.HasValue;

        public bool HasAcceptedPrediction { get; set; }

        /// <summary>
        /// The data id of the prediction the gap filling made
        /// </summary>
        public int PredictionId { get; set; }

        /// <summary>
        /// A warning shown before the prediction is accepted, or null
        /// </summary>
        public string AcceptWarningMessage { get; set; }

        /// <summary>
        /// The ids of the data left in the state
        /// </summary>
        public IEnumerable<int> RemainingDataIds { get; set; } = new List<int>();

        /// <summary>
        /// For each descriptor: the number of data points and their correlation with the endpoint
        /// </summary>
        public Dictionary<string, Tuple<int, double?>> XYCorrelation { get; set; } = new Dictionary<string, Tuple<int, double?>>();

        /// <summary>
        /// The names and values of the model's statistics, in the order shown
        /// </summary>
        public List<string> StatisticsNames { get; set; } = new List<string>();

        public List<string> StatisticsValues { get; set; } = new List<string>();

        /// <summary>
        /// For each descriptor: the Spearman rank correlation of its values with the endpoint's
        /// </summary>
        public Dictionary<string, double?> SpearmanCorrelations { get; set; } = new Dictionary<string, double?>();

        /// <summary>
        /// The Spearman rank correlation of the descriptor with the endpoint, or null when it cannot be worked out
        /// </summary>
        public double? SpearmanRho(string descriptor) =>
            descriptor != null && SpearmanCorrelations.TryGetValue(descriptor, out var rho) ? rho : null;

        /// <summary>
        /// The ranges of the descriptors' and of the endpoint's values of the analogues
        /// </summary>
        public AnalogueChemicalsVariability AnalogueChemicalsVariability { get; set; } = new AnalogueChemicalsVariability();

        /// <summary>
        /// The chemicals the model (prediction) is made from
        /// </summary>
        public IEnumerable<Guid> ModelChemicalGuids { get; set; } = new List<Guid>();

        /// <summary>
        /// Whether a model can be built on the state
        /// </summary>
        public bool CanBuildModel { get; set; }

        public bool HasSavedModel { get; set; }

        /// <summary>
        /// Whether the state holds data the user may not share
        /// </summary>
        public bool HasPrivateData { get; set; }

        /// <summary>
        /// How several values of a chemical are aggregated in the state
        /// </summary>
        public global::Toolbox.General.Data.DataAggregationType DataAggregationType { get; set; } = global::Toolbox.General.Data.DataAggregationType.None;

        /// <summary>
        /// The aggregation of the endpoint data, null for the default
        /// </summary>
        public global::Toolbox.General.Data.DataAggregationType? YAggregation => StateEntryOption?.YDataOptions?.AggregationType;

        /// <summary>
        /// The number of data points of the state, as text (empty before they are counted)
        /// </summary>
        public string DataCount { get; set; }

        /// <summary>
        /// The name of the chemical focused in the state, or null
        /// </summary>
        public string FocusedChemical { get; set; }

        /// <summary>
        /// The data of the endpoint put together (for bins), or null
        /// </summary>
        public OutcomeData CumulatedData { get; set; }

        /// <summary>
        /// What the prediction was made with
        /// </summary>
        public PredictionData PredictionData { get; set; } = new PredictionData();

        public GfEquationOptions EquationOption { get; set; } = new GfEquationOptions();
    }
}
