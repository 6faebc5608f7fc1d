using System.Collections.Generic;
using RENDALOR.Toolbox.CS.Declarations.DataFilter;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Options;
using Toolbox.General.Predictions;

namespace RENDALOR.Toolbox.CS.Declarations.GapFilling.EntryOptions
{
    /// <summary>
    /// The entry options of a gap filling state, as the session holds them: a state of bins, or of one endpoint against another.
    /// </summary>
    public class GFStateEntryOptions : XmlStateOptions
    {
        public GFStateEntryOptions()
        {
        }

        public GFStateEntryOptions(ToolboxPredictionApproach approach, DataFilterOptions dataFilter)
        {
            PredictionOptions.approach = approach;
            DataFilter = dataFilter;
        }

        /// <summary>
        /// Gets the data kept for the gap filling, or null for all.
        /// </summary>
        public DataFilterOptions DataFilter { get; }

        /// <summary>
        /// Gets or sets a value indicating whether the descriptor values are put into bins.
        /// </summary>
        public bool BinState { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the descriptor is the data of another endpoint.
        /// </summary>
        public bool EndpointVsEndpoint { get; set; }

        public bool IsBinState() => BinState;

        public bool IsEndpointVsEndpoint() => EndpointVsEndpoint;

        /// <summary>
        /// Gets or sets the parameter list the descriptors are taken from.
        /// </summary>
        public ChemicalParameterOption ChemicalParameter { get; set; } = new ChemicalParameterOption();

        /// <summary>
        /// Gets the descriptors chosen by their periodic table group (neighbouring parameters).
        /// </summary>
        public List<GfDataOptions> SelectedXNParameters { get; private set; } = new List<GfDataOptions>();

        /// <summary>
        /// Gets or sets how the data of the unknown chemicals, of the testing sets and of the training set are taken.
        /// </summary>
        public object UnknownsOptions { get; set; }

        public object TestingOptions { get; set; }

        public object TestingsOptions { get; set; }

        public object CustomTrainingOptions { get; set; }

        /// <summary>
        /// Gets or sets which assessment outcomes (IAO) and uncertainty codes the data are filtered by, or null.
        /// </summary>
        public object IAOOption { get; set; }

        public object UncertaintyCodesOption { get; set; }

        public GfCalculationOptions CalcOptions { get; set; } = new GfCalculationOptions();

        public override LoadStateOptions Clone()
        {
            var clone = (GFStateEntryOptions)base.Clone();
            clone.CalcOptions = new GfCalculationOptions { DataAggregationType = CalcOptions.DataAggregationType };
            clone.SelectedXNParameters = new List<GfDataOptions>(SelectedXNParameters);
            return clone;
        }
    }
}
