/*
 * Serializable choice between linear and quadratic trend analysis.
 */
using System;

namespace Toolbox.General.Predictions
{
    [Serializable]
    public enum TrendAnalysisType { Linear, Quadratic }
}
