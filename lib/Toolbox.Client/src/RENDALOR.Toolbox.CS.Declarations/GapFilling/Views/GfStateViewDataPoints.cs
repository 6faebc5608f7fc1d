using System;
using System.Collections.Generic;

namespace RENDALOR.Toolbox.CS.Declarations.GapFilling.Views
{
    /// <summary>
    /// A view of data points: series of the chemicals' values, and the prediction of the target.
    /// </summary>
    [Serializable]
    public class GfStateViewDataPoints : GfStateViewCartesian
    {
        public List<GfStateViewDataPointsSerie> DataSeries { get; set; } = new List<GfStateViewDataPointsSerie>();

        /// <summary>
        /// Gets or sets the prediction of the target, or null.
        /// </summary>
        public GfStateViewPoint Prediction { get; set; }
    }
}
