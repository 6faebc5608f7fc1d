using System;

namespace Toolbox.General.Data
{
    [Serializable]
    public enum DataType
    {
        Undefined = 0,
        Measured = 1,
        PredictionReadAcross = 2,
        PredictionSimpleReadAcross = 3,

        PredictionTrendAnalysis = 4,

        PredictionQsar = 5,

        PredictionIndependentMoa = 6,
        PredictionSimilarMoa = 7,
        PredictionFake = 8, // special case connected with FuzzyCode = 15 that means no Fuzzy Code

        QsarMeasured = 9, // measured version of "REAL data by prediction

        MeasuredBySmiles = 10, // means wo ixture data based on  SMILES not substane ...
        Calculated = 11,
        MetabolismParent = 12,
        MetabolismMetabolite = 13,
        Summary = 14,
        PredictionIndex = 15, // an index computed from predictions
        ReadAcrossGapFill = 16 // a read-across gap filled in a category
    }
}
