using System;

namespace Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.Models
{
    /// <summary>
    /// The states of a drawn point (several at once).
    /// </summary>
    [Flags]
    public enum PointState
    {
        None = 0,
        /// <summary>Marked by the user (to be removed or filtered).</summary>
        Selected = 1 << 0,
        /// <summary>Focused: selected in the chemical list.</summary>
        IsChemicalListSelection = 1 << 1,
        IsSelectedForGf = 1 << 2,
        IsClosestToChemicalInList = 1 << 3,
        IsFrontierOfChemicalInList = 1 << 4,
        IsTrainingPredictionOfChemicalInList = 1 << 5,
        HasVodkaData = 1 << 6,
        IsInCalcEntry = 1 << 7,
        IsInDataGap = 1 << 8,
        IsInIntermediateChemList = 1 << 9,
        IsInOptionalGfList = 1 << 10,
        IsInFit = 1 << 11,
        IsPredictedTarget = 1 << 12,
        IsPredictedAnalogue = 1 << 13,
        Indicated = 1 << 14,
        NotIsActived = 1 << 15,
        PredictedExternals = 1 << 16,
        /// <summary>Marked, and still among the drawn points.</summary>
        RemainedOriginalMarked = 1 << 17
    }
}
