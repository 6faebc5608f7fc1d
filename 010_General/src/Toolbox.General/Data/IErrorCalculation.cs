/*
 * Incomplete calculation that also reports an ErrorType string.
 */
namespace Toolbox.General.Data
{
    public interface IErrorCalculation : IIncompleteCalculation
    {
        string ErrorType { get; }
    }
}
