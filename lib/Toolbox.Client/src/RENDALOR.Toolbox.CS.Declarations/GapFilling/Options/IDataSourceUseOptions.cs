using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;

namespace RENDALOR.Toolbox.CS.Declarations.GapFilling.Options
{
    /// <summary>
    /// The options of the source a descriptor's values come from.
    /// </summary>
    public interface IDataSourceUseOptions
    {
        /// <summary>
        /// Gets the toolbox object (calculator, QSAR) that gives the values, or null.
        /// </summary>
        ToolboxObjectInfo ToolboxObjectId { get; }

        /// <summary>
        /// Gets or sets the parameter list the values are taken from, or null.
        /// </summary>
        ChemicalParameterList ChemicalParameterList { get; set; }
    }
}
