using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Options;

namespace RENDALOR.Toolbox.CS.Declarations.GapFilling.EntryOptions
{
    /// <summary>
    /// What a gap filling state is made from: the endpoint data (Y), the descriptors (X) and the prediction options.
    /// </summary>
    public class LoadStateOptions
    {
        /// <summary>
        /// Gets or sets the endpoint (path in the endpoint tree) whose data are predicted.
        /// </summary>
        public IReadOnlyList<string> EndpointPath { get; set; } = new List<string>();

        public GfDataSourceOptions YDataOptions { get; set; }

        /// <summary>
        /// Gets or sets the descriptors with what they are used as.
        /// </summary>
        public List<Tuple<GfDataSourceOptions, DataUseOptions>> XDescriptors { get; set; } = new List<Tuple<GfDataSourceOptions, DataUseOptions>>();

        public GfPredictionOptions PredictionOptions { get; set; } = new GfPredictionOptions();

        /// <summary>
        /// Gets or sets a value indicating whether the descriptors' values are retrieved again when the state is made.
        /// </summary>
        public bool RetrieveDescriptors { get; set; }

        /// <summary>
        /// Gets or sets the least number of chemicals of a bin.
        /// </summary>
        public int IndividualBinsMinCount { get; set; }

        /// <summary>
        /// Gets or sets the endpoint whose data make the applicability domain of the state, or empty.
        /// </summary>
        public IReadOnlyList<string> DomainEndpointPath { get; set; } = new List<string>();

        public virtual LoadStateOptions Clone()
        {
            var clone = (LoadStateOptions)MemberwiseClone();
            clone.XDescriptors = XDescriptors.ToList();
            clone.PredictionOptions = PredictionOptions.Clone();
            return clone;
        }
    }
}
