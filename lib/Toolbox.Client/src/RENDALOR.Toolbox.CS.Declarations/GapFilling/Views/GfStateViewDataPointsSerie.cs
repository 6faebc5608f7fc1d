using System;
using System.Collections.Generic;

namespace RENDALOR.Toolbox.CS.Declarations.GapFilling.Views
{
    /// <summary>
    /// A series of data points of a view: the points of one list of chemicals.
    /// </summary>
    [Serializable]
    public class GfStateViewDataPointsSerie
    {
        public string Caption { get; set; }

        public EnGfStateViewChemListType ChemListType { get; set; }

        public List<GfStateViewDataPoint> Points { get; set; } = new List<GfStateViewDataPoint>();
    }
}
