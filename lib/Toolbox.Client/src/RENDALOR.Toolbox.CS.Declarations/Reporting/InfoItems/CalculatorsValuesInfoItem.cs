/*
 * Holds the calculators whose values a category table shows, and names them as the objects the
 * item needs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using Toolbox.General.Objects;
using Toolbox.General.Reporting;

namespace RENDALOR.Toolbox.CS.Declarations.Reporting.InfoItems
{
    /// <summary>
    /// Table with the values of the selected calculators (parameters) for the chemicals.
    /// </summary>
    [Serializable]
    public class CalculatorsValuesInfoItem : InformationItem
    {
        public CalculatorsValuesInfoItem(IEnumerable<CalculatorToolboxObjectInfo> calculators)
            : base("Category", "Parameter variation", InformationIcon.Table, false)
        {
            SetCalculators(calculators);
        }

        public IReadOnlyList<CalculatorToolboxObjectInfo> Calculators { get; private set; }

        public void SetCalculators(IEnumerable<CalculatorToolboxObjectInfo> calculators)
        {
            // ToList copies the sequence, so later changes to the caller's collection do not reach
            // the item; replacing the reference, not editing the list, leaves a MemberwiseClone
            // copy with its old list.
            Calculators = calculators.ToList();
        }

        public override IEnumerable<IToolboxObjectId> GetRequiredObjects() => Calculators;
    }
}
