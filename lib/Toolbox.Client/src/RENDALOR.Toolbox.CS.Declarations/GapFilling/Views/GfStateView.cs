using System;
using Toolbox.General.Predictions;

namespace RENDALOR.Toolbox.CS.Declarations.GapFilling.Views
{
    /// <summary>
    /// A view of a gap filling state as the server makes it.
    /// </summary>
    [Serializable]
    public class GfStateView
    {
        public EnGfStateViewTypes ViewType { get; set; }

        /// <summary>
        /// Gets or sets the approach of the state the view belongs to.
        /// </summary>
        public ToolboxPredictionApproach Approach { get; set; }

        public string Caption { get; set; }
    }
}
