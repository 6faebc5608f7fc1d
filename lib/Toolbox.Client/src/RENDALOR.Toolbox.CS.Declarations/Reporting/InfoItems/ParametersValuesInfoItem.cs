using System;
using System.Collections.Generic;
using System.Linq;
using Toolbox.General.EndpointTree;
using Toolbox.General.Reporting;

namespace RENDALOR.Toolbox.CS.Declarations.Reporting.InfoItems
{
    /// <summary>
    /// Table with the experimental data of the chemicals for the selected endpoints (positions in the endpoint tree).
    /// </summary>
    [Serializable]
    public class ParametersValuesInfoItem : InformationItem
    {
        public ParametersValuesInfoItem(IEnumerable<Designation> selectedHangPaths)
            : base("Category", "Endpoint data variation", InformationIcon.Table, false)
        {
            SetSelectedHangPaths(selectedHangPaths);
        }

        public IReadOnlyList<Designation> SelectedHangPaths { get; private set; }

        public void SetSelectedHangPaths(IEnumerable<Designation> hangPaths)
        {
            SelectedHangPaths = hangPaths.ToList();
        }
    }
}
