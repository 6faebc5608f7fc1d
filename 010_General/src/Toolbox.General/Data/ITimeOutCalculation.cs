/*
 * Incomplete calculation that also reports a Milliseconds count.
 */
namespace Toolbox.General.Data
{
    public interface ITimeOutCalculation : IIncompleteCalculation
    {
        int Milliseconds { get; }
    }
}
