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
        /// Gets or sets what the state was made from.
        /// </summary>
        public GFStateEntryOptions StateEntryOption { get; set; }

        public GfPredictionOptions PredictionOptions => StateEntryOption?.PredictionOptions;

        /// <summary>
        /// Gets or sets the predicted value of the target, or null.
        /// </summary>
        public double? Prediction { get; set; }

        public bool HasPrediction => Prediction.HasValue;

        public bool HasAcceptedPrediction { get; set; }

        /// <summary>
        /// Gets or sets the data id of the prediction the gap filling made.
        /// </summary>
        public int PredictionId { get; set; }

        /// <summary>
        /// Gets or sets a warning shown before the prediction is accepted, or null.
        /// </summary>
        public string AcceptWarningMessage { get; set; }

        /// <summary>
        /// Gets or sets the ids of the data left in the state.
        /// </summary>
        public IEnumerable<int> RemainingDataIds { get; set; } = new List<int>();

        /// <summary>
        /// Gets or sets for each descriptor: the number of data points and their correlation with the endpoint.
        /// </summary>
        public Dictionary<string, Tuple<int, double?>> XYCorrelation { get; set; } = new Dictionary<string, Tuple<int, double?>>();

        /// <summary>
        /// Gets or sets the names and values of the model's statistics, in the order shown.
        /// </summary>
        public List<string> StatisticsNames { get; set; } = new List<string>();

        public List<string> StatisticsValues { get; set; } = new List<string>();

        /// <summary>
        /// Gets or sets for each descriptor: the Spearman rank correlation of its values with the endpoint's.
        /// </summary>
        public Dictionary<string, double?> SpearmanCorrelations { get; set; } = new Dictionary<string, double?>();

        /// <summary>
        /// The Spearman rank correlation of the descriptor with the endpoint, or null when it cannot be worked out.
        /// </summary>
        public double? SpearmanRho(string descriptor) =>
            descriptor != null && SpearmanCorrelations.TryGetValue(descriptor, out var rho) ? rho : null;

        /// <summary>
        /// Gets or sets the ranges of the descriptors' and of the endpoint's values of the analogues.
        /// </summary>
        public AnalogueChemicalsVariability AnalogueChemicalsVariability { get; set; } = new AnalogueChemicalsVariability();

        /// <summary>
        /// Gets or sets the chemicals the model (prediction) is made from.
        /// </summary>
        public IEnumerable<Guid> ModelChemicalGuids { get; set; } = new List<Guid>();

        /// <summary>
        /// Gets or sets a value indicating whether a model can be built on the state.
        /// </summary>
        public bool CanBuildModel { get; set; }

        public bool HasSavedModel { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the state holds data the user may not share.
        /// </summary>
        public bool HasPrivateData { get; set; }

        /// <summary>
        /// Gets or sets how several values of a chemical are aggregated in the state.
        /// </summary>
        public global::Toolbox.General.Data.DataAggregationType DataAggregationType { get; set; } = global::Toolbox.General.Data.DataAggregationType.None;

        /// <summary>
        /// Gets the aggregation of the endpoint data, null for the default.
        /// </summary>
        public global::Toolbox.General.Data.DataAggregationType? YAggregation => StateEntryOption?.YDataOptions?.AggregationType;

        /// <summary>
        /// Gets or sets the number of data points of the state, as text (empty before they are counted).
        /// </summary>
        public string DataCount { get; set; }

        /// <summary>
        /// Gets or sets the name of the chemical focused in the state, or null.
        /// </summary>
        public string FocusedChemical { get; set; }

        /// <summary>
        /// Gets or sets the data of the endpoint put together (for bins), or null.
        /// </summary>
        public OutcomeData CumulatedData { get; set; }

        /// <summary>
        /// Gets or sets what the prediction was made with.
        /// </summary>
        public PredictionData PredictionData { get; set; } = new PredictionData();

        public GfEquationOptions EquationOption { get; set; } = new GfEquationOptions();
    }
}
