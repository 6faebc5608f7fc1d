using System.Collections.Generic;

namespace RENDALOR.UI.WPF.Tools.Models
{
    /// <summary>
    /// Explains what the highlighting of a view means.
    /// </summary>
    public class Legend
    {
        public string Description { get; set; }

        public List<LegendInfo> Items { get; set; }
    }
}
