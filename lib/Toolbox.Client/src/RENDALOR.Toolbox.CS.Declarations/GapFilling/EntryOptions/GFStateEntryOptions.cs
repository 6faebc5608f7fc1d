using RENDALOR.Toolbox.CS.Declarations.DataFilter;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Options;
using Toolbox.General.Predictions;

namespace RENDALOR.Toolbox.CS.Declarations.GapFilling.EntryOptions
{
    /// <summary>
    /// What a gap filling starts from: its approach, the data kept and the prediction options
    /// </summary>
    public class GFStateEntryOptions
    {
        public GFStateEntryOptions(ToolboxPredictionApproach approach, DataFilterOptions dataFilter)
        {
            Approach = approach;
            DataFilter = dataFilter;
        }

        public ToolboxPredictionApproach Approach { get; }

        public DataFilterOptions DataFilter { get; }

        public GFPredictionOptions PredictionOptions { get; } = new GFPredictionOptions();
    }
}
