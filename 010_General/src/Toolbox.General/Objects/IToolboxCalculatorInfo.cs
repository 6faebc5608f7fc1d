/*
 * Calculator object info with a result unit and flags for 3D and experimental calculators.
 */
using RENDALOR.UoM.Interfaces;
using Toolbox.Declarations;

namespace Toolbox.General.Objects
{
    public interface IToolboxCalculatorInfo : IToolboxObjectInfo
    {
        IUnitInfo Unit { get; }
        bool Is3D { get; }
        bool IsExperimental { get; }
    }
}
