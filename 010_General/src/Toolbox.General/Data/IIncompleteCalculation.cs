/*
 * Scalar data that also points back to an Origin scalar value.
 */
namespace Toolbox.General.Data
{
    public interface IIncompleteCalculation : IScalarData
    {
        IScalarData Origin { get; }
    }
}
