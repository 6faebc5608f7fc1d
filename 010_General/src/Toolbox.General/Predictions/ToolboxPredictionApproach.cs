/*
 * Serializable list of prediction approaches and gap filling methods. The first seven members hold
 * 0 to 6, and the aliases after them reuse those numbers, so Trend equals TrendAnalysis and
 * QsarSetModel equals ExternalQsar. For a value with several names, ToString may return any of
 * them.
 */
using System;

namespace Toolbox.General.Predictions
{
    [Serializable]
    public enum ToolboxPredictionApproach
    {
        ReadAcross = 0,
        TrendAnalysis = 1,
        RegressionQsar = 2,
        ExternalQsar = 3,
        IndependentMoa = 4,
        SimilarMoa = 5,
        FakePrediction = 6,

        // names the gap filling controls use for the approaches above
        Trend = TrendAnalysis,
        IndependentMOA = IndependentMoa,
        IndependAssessments = IndependentMoa,
        SimilarMOA = SimilarMoa,
        SimilarAssessments = SimilarMoa,
        SelectionOfDescriptors = RegressionQsar,
        QsarBuildModel = RegressionQsar,
        CustomQsar = ExternalQsar,
        QsarSetModel = ExternalQsar,
        NoPrediction = FakePrediction,

        // the methods of the gap filling controls
        ANNMLP = 7,
        /// <summary>
        /// Numbering goes on implicitly from ANNMLP at 7, so Bins is 8 and Sigmoid is 23; inserting
        /// or reordering members here changes every later value.
        /// </summary>
        Bins,
        DatapointMedian,
        DefaultModel,
        GC,
        GTIA,
        KBP,
        LocalModel,
        MLR,
        PARAFAC2,
        PCA,
        PredictionClosestRaw,
        PredictionClosestWeighted,
        PredictionNeural,
        PredictionSimilarity,
        QsarByQuery,
        Sigmoid
    }
}
