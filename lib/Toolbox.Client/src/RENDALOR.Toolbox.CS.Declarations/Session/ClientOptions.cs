using RENDALOR.UoM.Interfaces;
using Toolbox.General;
using Toolbox.General.Data;

namespace RENDALOR.Toolbox.CS.Declarations.Session
{
    /// <summary>
    /// The options of the client: how values are written, the options the session is given, and those of the gap filling.
    /// </summary>
    public class ClientOptions
    {
        public ToolboxFormatOptions FormatOptions { get; set; } = new ToolboxFormatOptions();

        public GeneralOptions GeneralOptions { get; set; } = new GeneralOptions();

        public ProfilingOptions ProfilingOptions { get; set; } = new ProfilingOptions();

        public GapFillingClientOptions GapFilling { get; } = new GapFillingClientOptions();
    }

    /// <summary>
    /// The options of the gap filling.
    /// </summary>
    public class GapFillingClientOptions
    {
        public GapFillingCalculationOptions CalculationOptions { get; } = new GapFillingCalculationOptions();
    }

    /// <summary>
    /// How the gap filling approaches compute their predictions.
    /// </summary>
    public class GapFillingCalculationOptions
    {
        public ReadAcrossCalculationOptions ReadAcross { get; } = new ReadAcrossCalculationOptions();
    }

    /// <summary>
    /// How a read-across aggregates the values of the neighbours.
    /// </summary>
    public class ReadAcrossCalculationOptions
    {
        public int NearestNeighbours { get; set; } = 5;

        public DataAggregationType ContinuousAggregation { get; set; } = DataAggregationType.ArithmeticMean;

        public DataAggregationType QualitativeAggregation { get; set; } = DataAggregationType.Mode;

        /// <summary>
        /// The aggregation of values of the type: <see cref="ContinuousAggregation"/> for numbers, else <see cref="QualitativeAggregation"/>.
        /// </summary>
        public DataAggregationType GetAggregationType(DataValueType valueType)
        {
            return ToolboxGeneralDataTools.IsContinuousData(valueType) ? ContinuousAggregation : QualitativeAggregation;
        }
    }
}
