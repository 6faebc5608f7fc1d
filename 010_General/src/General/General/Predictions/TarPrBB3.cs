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
        FakePrediction = 6
    }
}
