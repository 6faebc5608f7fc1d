using RENDALOR.Toolbox.CS.Declarations.Substance;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using Toolbox.General.Server;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Calculators
{
    /// <summary>
    /// Calculates a parameter of a chemical.
    /// </summary>
    public class CalculateAPIParameters : SessionBasicParameters
    {
        public CalculateAPIParameters(CalculatorToolboxObjectInfo calculator, TaskChem chemical, string options)
        {
            Calculator = calculator;
            Chemical = chemical;
            Options = options;
        }

        public CalculatorToolboxObjectInfo Calculator { get; }

        public TaskChem Chemical { get; }

        /// <summary>
        /// Gets the calculator's options, or null for its defaults.
        /// </summary>
        public string Options { get; }
    }

    /// <summary>
    /// Answer to <see cref="CalculateAPIParameters"/>.
    /// </summary>
    public class CalculateAPIResult : SessionBasicResult
    {
        public IDataPoint DataPoint { get; set; }
    }
}
