using System.Collections.Generic;
using System.Linq;
using Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.ViewModels;

namespace Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.Models
{
    /// <summary>
    /// Which data (by data id) a drawn view has in which state: the marked data, and those of them still drawn.
    /// </summary>
    public class PointFilter
    {
        public Dictionary<PointState, IEnumerable<int>> StateMap { get; } = new Dictionary<PointState, IEnumerable<int>>
        {
            { PointState.Selected, new List<int>() },
            { PointState.RemainedOriginalMarked, new List<int>() }
        };

        /// <summary>
        /// Sets the data of the given states, and which of the marked data the view still draws.
        /// </summary>
        public void Update(LineViewControl view, Dictionary<PointState, IEnumerable<int>> states)
        {
            foreach (var state in states)
            {
                StateMap[state.Key] = state.Value.Distinct().ToList();
            }

            var drawn = new HashSet<int>(view.ActivePoints.SelectMany(p => p.DataIds));
            StateMap[PointState.RemainedOriginalMarked] = StateMap[PointState.Selected].Where(drawn.Contains).ToList();
        }
    }
}
