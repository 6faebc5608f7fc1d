using System.Collections.Generic;
using System.Linq;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Views;
using Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.Options;

namespace Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.Models
{
    /// <summary>
    /// A curve of a drawn view (a fit, a limit, a bin), drawn as a line through its points.
    /// </summary>
    public class ViewCurve
    {
        public ViewCurve(IEnumerable<CompoundPoint> points, LineSerieOptions options, EnGfStateViewPointsCurveType curveType)
        {
            Points = points.ToList();
            Options = options;
            CurveType = curveType;
        }

        public IReadOnlyList<CompoundPoint> Points { get; }

        public LineSerieOptions Options { get; }

        public EnGfStateViewPointsCurveType CurveType { get; }
    }
}
