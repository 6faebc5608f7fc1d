using System.Collections.Generic;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Views;

namespace Toolbox.UI.WPF.Controls.GapFilling.Models.GapFillingModels
{
    /// <summary>
    /// A curve of a view (a fit, a limit, a bin): its points and kind.
    /// </summary>
    public class StateViewPointsCurve
    {
        public List<GfStateViewPoint> Points { get; set; } = new List<GfStateViewPoint>();

        public EnGfStateViewPointsCurveType CurveType { get; set; }
    }
}
