using Toolbox.General.Data;

namespace Toolbox.UI.WPF.Dialogs.GapFilling.Bins.Controller
{
    /// <summary>
    /// The bins of one descriptor: the family of its bins and how the values of a chemical are aggregated before binning.
    /// </summary>
    public class BinnedDescriptor
    {
        public BinnedDescriptor(BinUnitResult unitResult, DataAggregationType? descriptorAggregation)
        {
            UnitResult = unitResult;
            DescriptorAggregation = descriptorAggregation;
        }

        public BinUnitResult UnitResult { get; }

        public DataAggregationType? DescriptorAggregation { get; }
    }
}
