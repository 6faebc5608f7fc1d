using RENDALOR.Toolbox.CS.Declarations.Substance;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using Toolbox.General.Server;
using Toolbox.General.Tools;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Calculators
{
    /// <summary>
    /// Calculates a parameter of a chemical and gives it in a unit.
    /// </summary>
    public class CalcInUnitAPIParameters : SessionBasicParameters
    {
        public CalcInUnitAPIParameters(CalculatorToolboxObjectInfo calculator, TaskChem chemical, SerializableUnitInfo unit)
        {
            Calculator = calculator;
            Chemical = chemical;
            Unit = unit;
        }

        public CalculatorToolboxObjectInfo Calculator { get; }

        public TaskChem Chemical { get; }

        /// <summary>
        /// Gets the unit of the value returned.
        /// </summary>
        public SerializableUnitInfo Unit { get; }
    }

    /// <summary>
    /// Answer to <see cref="CalcInUnitAPIParameters"/>.
    /// </summary>
    public class CalcInUnitAPIResult : SessionBasicResult
    {
        public IDataPoint DataPoint { get; set; }
    }
}
