using System.ComponentModel.Composition;
using System.Linq;

namespace Toolbox.UI.WPF.Dialogs.GapFilling.Bins.Controller
{
    /// <summary>
    /// Defines bins of equal width over each range given (<see cref="BinCount"/> bins from the range's minimum to its maximum).
    /// </summary>
    [Export(typeof(IGapFillingBinController))]
    public class GapFillingBinController : IGapFillingBinController
    {
        /// <summary>
        /// Gets or sets the number of bins of a range.
        /// </summary>
        public int BinCount { get; set; } = 3;

        public BinResult DefineBins(DescriptorRange xRange, DescriptorRange yRange)
        {
            var result = new BinResult { XBinnedDescriptor = Bins(xRange), YBinnedDescriptor = Bins(yRange) };
            return result.XBinnedDescriptor == null && result.YBinnedDescriptor == null ? null : result;
        }

        private BinnedDescriptor Bins(DescriptorRange range)
        {
            if (range == null || BinCount < 1 || !(range.Maximum > range.Minimum))
            {
                return null;
            }

            var width = (range.Maximum - range.Minimum) / BinCount;
            var limits = Enumerable.Range(0, BinCount + 1).Select(i => i == BinCount ? range.Maximum : range.Minimum + i * width).ToList();
            var family = new BinFamily($"{range.Caption} bins", range.Unit, limits);
            return new BinnedDescriptor(new BinUnitResult(range.Unit, family), null);
        }
    }
}
