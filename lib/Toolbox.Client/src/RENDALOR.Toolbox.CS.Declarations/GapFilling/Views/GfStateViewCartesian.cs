using System;
using System.Collections.Generic;
using RENDALOR.UoM.Interfaces;

namespace RENDALOR.Toolbox.CS.Declarations.GapFilling.Views
{
    /// <summary>
    /// A view drawn on two axes.
    /// </summary>
    [Serializable]
    public class GfStateViewCartesian : GfStateView
    {
        public GfStateViewAxis XAxis { get; set; } = new GfStateViewAxis();

        public GfStateViewAxis YAxis { get; set; } = new GfStateViewAxis();

        public double? XMin { get; set; }

        public double? XMax { get; set; }

        public double? YMin { get; set; }

        public double? YMax { get; set; }

        public List<string> Titles { get; set; } = new List<string>();

        /// <summary>
        /// Gets or sets the unit shown in the title.
        /// </summary>
        [field: NonSerialized]
        public IUnitInfo TitleUnit { get; set; }
    }
}
