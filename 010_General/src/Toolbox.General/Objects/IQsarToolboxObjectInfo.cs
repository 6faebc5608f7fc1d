/*
 * QSAR model object contract: a settable tree position, the unit or qualitative scale of its
 * results, QMRF data, edit, export and slow-calculation flags, and agreement text.
 */
using Toolbox.General.Objects.Qsars;
using RENDALOR.UoM.Interfaces;
using Toolbox.Declarations;
using Toolbox.General.EndpointTree;

namespace Toolbox.General.Objects
{
    public interface IQsarToolboxObjectInfo : IToolboxObjectInfo
    {
        Designation Position { get; set; }
        IUnitInfo Unit { get; }
        IQualitativeFamily Scale { get; }
        IToolboxQmrfData QmrfData { get; }
        bool CanBeEdited { get; }
        bool CanBeExported { get; }
        bool SlowCalculations { get; }
        string AgreementInfo { get; }
    }
}
