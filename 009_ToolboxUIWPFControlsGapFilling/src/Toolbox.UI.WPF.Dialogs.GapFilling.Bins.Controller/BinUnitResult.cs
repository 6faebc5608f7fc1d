using RENDALOR.UoM.Interfaces;
using RENDALOR.UoM.Interfaces.CustomTransformation;

namespace Toolbox.UI.WPF.Dialogs.GapFilling.Bins.Controller
{
    /// <summary>
    /// The family of the bins of a continuous unit and the transformation of the unit's values into the bins.
    /// </summary>
    public class BinUnitResult
    {
        public BinUnitResult(IUnitInfo continuousUnit, BinFamily binnedFamily)
        {
            ContinuousUnit = continuousUnit;
            BinnedFamily = binnedFamily;
            Transformation = binnedFamily;
        }

        public IUnitInfo ContinuousUnit { get; }

        public BinFamily BinnedFamily { get; }

        public ITransformation Transformation { get; }
    }
}
