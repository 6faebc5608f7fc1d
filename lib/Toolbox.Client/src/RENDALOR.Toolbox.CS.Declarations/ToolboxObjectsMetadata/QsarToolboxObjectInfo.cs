/*
 * Adds the QSAR-specific fields to the common toolbox object description. All are plain settable
 * properties with no checks, so an instance may hold both a unit and a qualitative scale, or
 * neither.
 */
using RENDALOR.UoM.Interfaces;
using Toolbox.General.EndpointTree;
using Toolbox.General.Objects;
using Toolbox.General.Objects.Qsars;

namespace RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata
{
    /// <summary>
    /// Description of a QSAR model.
    /// </summary>
    public class QsarToolboxObjectInfo : ToolboxObjectInfo, IQsarToolboxObjectInfo
    {
        public Designation Position { get; set; }

        public IUnitInfo Unit { get; set; }

        public IQualitativeFamily Scale { get; set; }

        public IToolboxQmrfData QmrfData { get; set; }

        public bool CanBeEdited { get; set; }

        public bool CanBeExported { get; set; }

        public bool SlowCalculations { get; set; }

        public string AgreementInfo { get; set; }
    }
}
