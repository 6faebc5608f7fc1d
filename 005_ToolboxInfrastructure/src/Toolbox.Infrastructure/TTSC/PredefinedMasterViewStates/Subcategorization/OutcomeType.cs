/*
 * Lists five outcome values, numbered by default from 0 (Converges) to 4 (Applied).
 */
namespace Toolbox.Infrastructure.TTSC.PredefinedMasterViewStates.Subcategorization
{
    public enum OutcomeType
    {
        Converges,
        ImprovesStatistic,
        DoesNotImproveStatistic,
        PredictionNotPossible,
        Applied
    }
}
