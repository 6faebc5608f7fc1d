using System;
using System.Collections.Generic;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Views;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.GapFilling
{
    /// <summary>
    /// A gap filling state: its data points, the prediction of the target and the statistics of the model.
    /// </summary>
    public class SessionGapFillingStateResult : SessionBasicResult
    {
        /// <summary>
        /// Gets or sets the endpoint against the first descriptor, with the prediction.
        /// </summary>
        public GfStateViewDataPoints View { get; set; }

        public double? Prediction { get; set; }

        /// <summary>
        /// Gets or sets the names and values of the model's statistics, in the order shown.
        /// </summary>
        public List<string> StatisticsNames { get; set; } = new List<string>();

        public List<string> StatisticsValues { get; set; } = new List<string>();

        /// <summary>
        /// Gets or sets for each descriptor: the number of data points and their correlation with the endpoint.
        /// </summary>
        public Dictionary<string, Tuple<int, double?>> XYCorrelation { get; set; } = new Dictionary<string, Tuple<int, double?>>();

        /// <summary>
        /// Gets or sets the ids of the data left in the state.
        /// </summary>
        public List<int> RemainingDataIds { get; set; } = new List<int>();

        /// <summary>
        /// Gets or sets for each descriptor: the Spearman rank correlation of its values with the endpoint's.
        /// </summary>
        public Dictionary<string, double?> SpearmanCorrelations { get; set; } = new Dictionary<string, double?>();

        /// <summary>
        /// Gets or sets the chemicals the prediction is made from (the analogues of a read-across, the points of a trend).
        /// </summary>
        public List<Guid> ModelChemicalIds { get; set; } = new List<Guid>();
    }
}
