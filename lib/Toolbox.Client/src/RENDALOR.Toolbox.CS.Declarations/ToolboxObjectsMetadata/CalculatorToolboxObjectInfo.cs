using RENDALOR.UoM.Interfaces;
using Toolbox.General.Objects;

namespace RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata
{
    /// <summary>
    /// Description of a calculator (of a parameter of chemicals, such as log Kow).
    /// </summary>
    public class CalculatorToolboxObjectInfo : ToolboxObjectInfo, IToolboxCalculatorInfo
    {
        public CalculatorToolboxObjectInfo()
        {
        }

        /// <summary>
        /// The description of <paramref name="calculator"/> to send in a session call.
        /// </summary>
        public CalculatorToolboxObjectInfo(IToolboxCalculatorInfo calculator)
        {
            Guid = calculator.Guid;
            Caption = (calculator as ToolboxObjectInfo)?.Caption;
            HasOptions = calculator.HasOptions;
            HasDomain = calculator.HasDomain;
            WorkWithMixtures = calculator.WorkWithMixtures;
            WorkWithTautomericSets = calculator.WorkWithTautomericSets;
            Unit = calculator.Unit;
            Is3D = calculator.Is3D;
            IsExperimental = calculator.IsExperimental;
        }

        /// <summary>
        /// Gets or sets the unit of the values calculated.
        /// </summary>
        public IUnitInfo Unit { get; set; }

        public bool Is3D { get; set; }

        public bool IsExperimental { get; set; }
        /// <summary>
        /// Gets the key descriptors of the calculator are known by (its guid).
        /// </summary>
        public System.Guid? Key => Guid;
    }
}
