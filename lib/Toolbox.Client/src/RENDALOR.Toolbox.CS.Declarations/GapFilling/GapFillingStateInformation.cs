using System;
using System.Collections.Generic;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.EntryOptions;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Options;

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
    }
}
