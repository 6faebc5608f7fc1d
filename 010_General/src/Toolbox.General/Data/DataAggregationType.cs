/*
 * Lists aggregation methods; unnamed members count up from None, so Minimal is 1 and HighestMode
 * is 10.
 */
using System;

namespace Toolbox.General.Data
{
    [Serializable]
    public enum DataAggregationType
    {
        None = 0,
        Minimal,
        Maximal,
        ArithmeticMean,
        GeometricMean,
        Median,
        LowerMedian,
        HigherMedian,
        Mode,
        LowestMode,
        HighestMode,

        // names the gap filling controls use
        Undefined = None,
        /// <summary>
        /// Aliases share the underlying value, so All equals None and Mean equals ArithmeticMean
        /// when compared.
        /// </summary>
        All = None,
        Mean = ArithmeticMean
    };
}
