/*
 * Names the gap-filling views, from descriptors and prediction to residuals and intercorrelation.
 */
namespace Toolbox.Infrastructure.Generic
{
    public enum GapFillingViewType
    {
        Descriptors,
        Prediction,
        Adequacy,
        CumulFreq,
        Statistics,
        Residuals,
        Intercorrelation
    }
}
