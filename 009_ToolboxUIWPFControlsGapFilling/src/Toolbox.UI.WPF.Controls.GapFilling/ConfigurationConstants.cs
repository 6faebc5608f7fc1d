/*
 * Builds two lookup tables once, in the static constructor, the first time the type is used.
 * StatesSettings maps each gap-filling state view type to its translated display label.
 * ReverseSettings is derived from it and maps each label back to its view type. The forward table
 * must therefore be filled first. Both tables keep whatever language the resource manager returned
 * at that moment.
 */
namespace Toolbox.UI.WPF.Controls.GapFilling
{
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using RENDALOR.Toolbox.CS.Declarations.GapFilling.Views;
    using RENDALOR.Localization;
    using Toolbox.UI.WPF.Controls.GapFilling.Properties;
  
    /// <summary>
    ///   This class contains configuration settings that control
    ///   the behaviour of the gap-filling tool.
    /// </summary>
    public static class ConfigurationConstants
    {
        static ConfigurationConstants()
        {
            StatesSettings = new Dictionary<EnGfStateViewTypes, string>
            {
                { EnGfStateViewTypes.CumulativeFreqView, Lang.ResourceManager.Translate("CumulativeFrequencyViewLabel") },
                { EnGfStateViewTypes.StatisticsView, Lang.ResourceManager.Translate("StatisticsViewLabel") },
                { EnGfStateViewTypes.ResidualsView, Lang.ResourceManager.Translate("ResidiualsViewLabel") },
                { EnGfStateViewTypes.PredictionView, Lang.ResourceManager.Translate("PredictionViewLabel") },
                { EnGfStateViewTypes.IntercorrelationView, Lang.ResourceManager.Translate("IntercorrelationLabel") },
	            { EnGfStateViewTypes.EndpointView, Lang.ResourceManager.Translate("EndpointViewLabel") },
                { EnGfStateViewTypes.DescriptorView, Lang.ResourceManager.Translate("DescriptorsViewLabel") },
            };

            // The forward table's values become keys here. If two labels translate to the same
            // text, ToDictionary throws and type initialization fails.
            ReverseSettings = new ConcurrentDictionary<string, EnGfStateViewTypes>(StatesSettings.ToDictionary(z => z.Value, x => x.Key));
        }

        /// <summary>
        /// This table is keyed by view type. Its values are the texts that ReverseSettings accepts
        /// as keys.
        /// </summary>
        public static Dictionary<EnGfStateViewTypes, string> StatesSettings;

        public static ConcurrentDictionary<string, EnGfStateViewTypes> ReverseSettings { get; set; }
    }
}
