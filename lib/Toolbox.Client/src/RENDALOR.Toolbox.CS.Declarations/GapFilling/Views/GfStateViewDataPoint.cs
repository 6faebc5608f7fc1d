using System;
using System.Collections.Generic;

namespace RENDALOR.Toolbox.CS.Declarations.GapFilling.Views
{
    /// <summary>
    /// A data point of a view: the value of a chemical, with the data it stands for.
    /// </summary>
    [Serializable]
    public class GfStateViewDataPoint : GfStateViewPoint
    {
        public GfStateViewDataPoint()
        {
        }

        /// <summary>
        /// A data point at the place of <paramref name="point"/> (the prediction of the target), of its chemical when it is a data point.
        /// </summary>
        public GfStateViewDataPoint(GfStateViewPoint point)
        {
            X = point.X;
            Y = point.Y;
            ChemId = (point as GfStateViewDataPoint)?.ChemId ?? Guid.Empty;
            IsPredictedTarget = true;
        }

        public Guid ChemId { get; set; }

        /// <summary>
        /// Gets or sets the id of the point (the entry of the calculation).
        /// </summary>
        public int CalcEntryId { get; set; }

        /// <summary>
        /// Gets or sets the ids of the data the point stands for.
        /// </summary>
        public List<int> DataIds { get; set; } = new List<int>();

        public bool IsPredictedTarget { get; set; }

        public bool IsPredictedAnalogue { get; set; }

        public List<EnGfStateViewSelectionNotation> SelectionAttributes { get; set; } = new List<EnGfStateViewSelectionNotation>();

        public List<EnGfStateViewChemicalNotation> ChemicalAttributes { get; set; } = new List<EnGfStateViewChemicalNotation>();
    }
}
