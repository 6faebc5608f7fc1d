using System.Collections.Generic;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.History;
using Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.Models;

namespace Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.CustomEventArgs
{
    /// <summary>
    /// The marked points of a drawn view, with the reason they were marked for.
    /// </summary>
    public class PointEventArgsWithReasonHistory : PointEventArgs
    {
        public PointEventArgsWithReasonHistory(IEnumerable<CompoundPoint> points, GFStateHistoryItem reasonHistory)
            : base(points)
        {
            ReasonHistory = reasonHistory;
        }

        public GFStateHistoryItem ReasonHistory { get; }
    }
}
