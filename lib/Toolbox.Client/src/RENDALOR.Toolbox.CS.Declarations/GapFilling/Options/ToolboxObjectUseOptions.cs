using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;

namespace RENDALOR.Toolbox.CS.Declarations.GapFilling.Options
{
    /// <summary>
    /// The values of a descriptor come from a toolbox object (a calculator or a QSAR).
    /// </summary>
    public class ToolboxObjectUseOptions : IParameterUseOptions
    {
        public ToolboxObjectUseOptions(ToolboxObjectInfo toolboxObject)
        {
            ToolboxObjectId = toolboxObject;
        }

        public ToolboxObjectInfo ToolboxObjectId { get; }

        public ChemicalParameterList ChemicalParameterList { get; set; }
    }
}
