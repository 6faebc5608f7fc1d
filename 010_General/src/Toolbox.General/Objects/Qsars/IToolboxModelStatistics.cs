/*
 * Nullable counts of training and test set data and members, so any of them can be absent.
 */
namespace Toolbox.General.Objects.Qsars
{
    public interface IToolboxModelStatistics
    {
        int? TrainingSetDataCount { get; }
        int? TrainingSetCount { get; }
        int? TestSetDataCount { get; }
        int? TestSetCount { get; }
    }
}
