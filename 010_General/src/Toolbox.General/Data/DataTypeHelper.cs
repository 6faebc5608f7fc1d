/*
 * Classifies `DataType` values and maps each one to three kinds of text: a short prefix, a
 * description sentence, and a string of the form "DataType.Name". Values that have no case in a
 * text switch yield an empty string instead of throwing.
 */
namespace Toolbox.General.Data;

public static class DataTypeHelper
{
    /// <summary>
    /// Both types accepted here are also accepted by `IsPrediction`.
    /// </summary>
    public static bool IsMixturePrediction(this DataType dataType)
    {
        return dataType == DataType.PredictionIndependentMoa || dataType == DataType.PredictionSimilarMoa;
    }

    /// <summary>
    /// Seven types count as predictions. Measured, QsarMeasured, MeasuredBySmiles, Calculated,
    /// Summary, Undefined and both metabolism types do not.
    /// </summary>
    public static bool IsPrediction(this DataType dataType)
    {
        return dataType == DataType.PredictionReadAcross || dataType == DataType.PredictionSimpleReadAcross 
                                                         || dataType == DataType.PredictionFake 
                                                         || dataType == DataType.PredictionTrendAnalysis 
                                                         || dataType == DataType.PredictionQsar 
                                                         || dataType == DataType.PredictionIndependentMoa 
                                                         || dataType == DataType.PredictionSimilarMoa;
    }

    /// <summary>
    /// Only QsarMeasured passes. PredictionQsar is a prediction and is rejected here.
    /// </summary>
    public static bool IsQsarData(this DataType dataType)
    {
        return dataType == DataType.QsarMeasured;
    }

    public static string GetDataTypePrefix(this DataType dtType)
    {
        // The two read-across types share "R: ". Calculated, Summary, MetabolismParent and
        // MetabolismMetabolite return prefixes without a trailing space.
        switch (dtType)
        {
            case DataType.Measured: return "M: ";
            case DataType.PredictionQsar: return "Q: ";
            case DataType.PredictionReadAcross: return "R: ";
            case DataType.PredictionSimpleReadAcross: return "R: ";
            case DataType.PredictionFake: return "P: ";
            case DataType.PredictionTrendAnalysis: return "T: ";
            case DataType.PredictionIndependentMoa: return "IMOA: ";
            case DataType.PredictionSimilarMoa: return "SMOA: ";
            case DataType.QsarMeasured: return "MQ: ";
            case DataType.Undefined: return "n/a: ";
            case DataType.MeasuredBySmiles: return "MS: ";
            case DataType.Calculated: return "C:";
            case DataType.Summary: return "S:";
            case DataType.MetabolismParent: return "PC:";
            case DataType.MetabolismMetabolite: return "TP:";
            default:
                return "";
        }
    }

    public static string GetDataTypeDescription(this DataType dtType)
    {
        // The two read-across types share one sentence, and PredictionFake is described as a
        // profiling result.
        switch (dtType)
        {
            case DataType.Measured: return "Measured value.";
            case DataType.PredictionQsar: return "Qsar prediction.";
            case DataType.PredictionReadAcross: return "Read-across prediction.";
            case DataType.PredictionSimpleReadAcross: return "Read-across prediction.";
            case DataType.PredictionFake: return "Profiling result.";
            case DataType.PredictionTrendAnalysis: return "Trend analysis prediction.";
            case DataType.PredictionIndependentMoa: return "Independent mode of action prediction.";
            case DataType.PredictionSimilarMoa: return "Similar mode of action prediction.";
            case DataType.QsarMeasured: return "QSAR training/test set value.";
            case DataType.Undefined: return "Undefined value type!";
            case DataType.MeasuredBySmiles: return "Measured value collected by SMILES";
            case DataType.Calculated: return "Study result type does not contain \"Experimental\"";
            case DataType.MetabolismParent: return "Parent chemical";
            case DataType.MetabolismMetabolite: return "Transformation product";
            case DataType.Summary: return "Data from Endpoint Summary";
            default: return "";
        }
    }
    public static string GetLocalizedDataType(this DataType dtType)
    {
        // Returns strings built from "DataType." and a type name. PredictionQsar uses the spelling
        // "PredictionQSAR", SimpleReadAcross shares the read-across string, and QsarMeasured has
        // no case, so it returns an empty string.
        switch (dtType)
        {
            case DataType.Measured: return "DataType.Measured";
            case DataType.PredictionQsar: return "DataType.PredictionQSAR";
            case DataType.PredictionReadAcross: return "DataType.PredictionReadAcross";
            case DataType.PredictionSimpleReadAcross: return "DataType.PredictionReadAcross";
            case DataType.PredictionFake: return "DataType.PredictionFake";
            case DataType.PredictionTrendAnalysis: return "DataType.PredictionTrendAnalysis";
            case DataType.PredictionIndependentMoa: return "DataType.PredictionIndependentMoa";
            case DataType.PredictionSimilarMoa: return "DataType.PredictionSimilarMoa";
            case DataType.Undefined: return "DataType.Undefined";
            case DataType.MeasuredBySmiles: return "DataType.MeasuredBySmiles";
            case DataType.Calculated: return "DataType.Calculated";
            case DataType.MetabolismParent: return "DataType.MetabolismParent";
            case DataType.MetabolismMetabolite: return "DataType.MetabolismMetabolite";
            case DataType.Summary: return "DataType.Summary";
            default: return "";
        }
    }
}
