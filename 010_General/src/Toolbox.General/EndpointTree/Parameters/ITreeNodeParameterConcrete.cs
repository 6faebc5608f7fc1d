/*
 * Parameter node tied to one concrete calculator, exposed as its info.
 */
using Toolbox.General.Objects;

namespace Toolbox.General.EndpointTree.Parameters
{
    public interface ITreeNodeParameterConcrete : ITreeNodeParameter
    {
        IToolboxCalculatorInfo CalculatorInfo { get; }
    }
}
