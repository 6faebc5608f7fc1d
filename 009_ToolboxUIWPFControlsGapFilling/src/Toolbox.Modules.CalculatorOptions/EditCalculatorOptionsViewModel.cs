using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using RENDALOR.UoM.Interfaces;
using Toolbox.General.Data;
using Toolbox.UI.WPF.Controls.GapFilling.ViewModels.Options;

namespace Toolbox.Modules.CalculatorOptions
{
    /// <summary>
    /// The options of a descriptor being edited: how several values are aggregated, whether a mixture's components are
    /// weighted, and (for a calculator with options) the calculator's own options.
    /// </summary>
    public class EditCalculatorOptionsViewModel
    {
        public EditCalculatorOptionsViewModel(DataValueType valueType, DataAggregationType? aggregation, bool weightedAggregation)
        {
            Aggregations = GapFillingCalculationAggregation.GetAllRelevantAggregations(valueType, false).ToList();
            SelectedAggregation = aggregation;
            UseComponentWeight = weightedAggregation;
        }

        public EditCalculatorOptionsViewModel(DataValueType valueType, DataAggregationType? aggregation, bool weightedAggregation,
            CalculatorToolboxObjectInfo calculator, string specificOptions, string optionsModule, CompositionContainer container)
            : this(valueType, aggregation, weightedAggregation)
        {
            Calculator = calculator;
            SpecificOptions = specificOptions;
            OptionsModule = optionsModule;
        }

        public IReadOnlyList<DataAggregationType> Aggregations { get; }

        public DataAggregationType? SelectedAggregation { get; set; }

        public bool? UseComponentWeight { get; set; }

        public CalculatorToolboxObjectInfo Calculator { get; }

        /// <summary>
        /// Gets or sets the calculator's options as text (empty: none).
        /// </summary>
        public string SpecificOptions { get; set; }

        public string OptionsModule { get; }

        public bool HasCalculatorOptions => Calculator != null;

        public DataAggregationType? GetSelectedAggregation() => SelectedAggregation;
    }
}
