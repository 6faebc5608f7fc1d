using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.UoM.Interfaces;

namespace RENDALOR.Toolbox.CS.Declarations.DataFilter
{
    /// <summary>
    /// The data of a row kept for a gap filling: the chemicals and data points that remain after filtering, in one unit.
    /// </summary>
    public class DataFilterOptions
    {
        public DataFilterOptions(IUnitInfo selectedUnit, IEnumerable<Guid> remainingChemicalIds, IEnumerable<int> remainingDataIds)
        {
            SelectedUnit = selectedUnit;
            RemainingChemicalIds = remainingChemicalIds.ToList();
            RemainingDataIds = remainingDataIds.ToList();
        }

        /// <summary>
        /// Gets the unit the data are used in.
        /// </summary>
        public IUnitInfo SelectedUnit { get; }

        public IReadOnlyList<Guid> RemainingChemicalIds { get; private set; }

        public IReadOnlyList<int> RemainingDataIds { get; private set; }

        /// <summary>
        /// Keeps <paramref name="remainingChemicalIds"/> and <paramref name="remainingDataIds"/> less those removed.
        /// </summary>
        public void SetRemainingIds(IEnumerable<Guid> removedChemicalIds, IEnumerable<int> removedDataIds,
            IEnumerable<Guid> remainingChemicalIds, IEnumerable<int> remainingDataIds)
        {
            RemainingChemicalIds = remainingChemicalIds.Except(removedChemicalIds).ToList();
            RemainingDataIds = remainingDataIds.Except(removedDataIds).ToList();
        }
    }
}
