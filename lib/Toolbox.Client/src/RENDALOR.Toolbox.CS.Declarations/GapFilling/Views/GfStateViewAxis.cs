using System;
using System.Collections.Generic;
using RENDALOR.UoM.Interfaces;

namespace RENDALOR.Toolbox.CS.Declarations.GapFilling.Views
{
    /// <summary>
    /// An axis of a view: the variable, its scale or unit, and the kind of its values.
    /// </summary>
    [Serializable]
    public class GfStateViewAxis
    {
        public string Variable { get; set; }

        /// <summary>
        /// Gets or sets the unit (or the scale of categories) as its full string.
        /// </summary>
        public string ScaleOrUnit { get; set; }

        public DataValueType ValueType { get; set; }

        /// <summary>
        /// Gets or sets the lines of a category axis.
        /// </summary>
        public List<string> ValueLines { get; set; } = new List<string>();
    }
}
