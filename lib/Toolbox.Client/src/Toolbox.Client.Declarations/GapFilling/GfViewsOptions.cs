using System.Collections.Generic;
using System.Linq;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.EntryOptions;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Views;

namespace Toolbox.Client.Declarations.GapFilling
{
    /// <summary>
    /// Which views of a gap filling state are made anew (null: all), with the ranges of their axes.
    /// </summary>
    public class GfViewsOptions
    {
        public Dictionary<EnGfStateViewTypes, GfViewOptions> Views { get; } = new Dictionary<EnGfStateViewTypes, GfViewOptions>();

        /// <summary>
        /// Options for every view of a state, with no ranges set.
        /// </summary>
        public static GfViewsOptions GetDefaultViewOptions(GFStateEntryOptions entry)
        {
            var options = new GfViewsOptions();
            foreach (var type in System.Enum.GetValues(typeof(EnGfStateViewTypes)).Cast<EnGfStateViewTypes>().Distinct())
            {
                options.Views[type] = new GfViewOptions();
            }

            return options;
        }
    }

    /// <summary>
    /// The ranges of the axes of a view (null: the view's own).
    /// </summary>
    public class GfViewOptions
    {
        public double? XMin { get; set; }

        public double? XMax { get; set; }

        public double? YMin { get; set; }

        public double? YMax { get; set; }
    }
}
