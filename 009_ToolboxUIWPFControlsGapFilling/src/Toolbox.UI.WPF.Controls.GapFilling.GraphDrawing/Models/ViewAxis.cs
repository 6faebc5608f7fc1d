using System.Collections.Generic;
using System.Linq;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Views;
using RENDALOR.UoM.Interfaces;

namespace Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.Models
{
    /// <summary>
    /// An axis of a drawn view: its title (the descriptor or endpoint), unit and kind of values.
    /// </summary>
    public class ViewAxis
    {
        public ViewAxis(string title, IUnitInfo units, DataValueType dataValueType, IEnumerable<string> categoryLines, EnGfStateViewTypes viewType)
        {
            Title = title;
            Units = units;
            DataValueType = dataValueType;
            CategoryLines = categoryLines?.ToList() ?? new List<string>();
            ViewType = viewType;
        }

        public string Title { get; set; }

        public IUnitInfo Units { get; set; }

        public DataValueType DataValueType { get; set; }

        /// <summary>
        /// Gets or sets the lines of a category axis.
        /// </summary>
        public IEnumerable<string> CategoryLines { get; set; }

        public EnGfStateViewTypes ViewType { get; set; }
    }
}
