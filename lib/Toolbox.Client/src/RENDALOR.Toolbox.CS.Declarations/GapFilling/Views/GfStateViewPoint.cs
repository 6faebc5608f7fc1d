using System;

namespace RENDALOR.Toolbox.CS.Declarations.GapFilling.Views
{
    /// <summary>
    /// A point of a view.
    /// </summary>
    [Serializable]
    public class GfStateViewPoint
    {
        public double? X { get; set; }

        public double? Y { get; set; }
    }
}
