namespace RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata
{
    /// <summary>
    /// A calculator (of a descriptor) of the server.
    /// </summary>
    public class CalculatorToolboxObjectInfo : ToolboxObjectInfo
    {
        /// <summary>
        /// The key descriptors of the calculator are known by (its guid)
        /// </summary>
        public System.Guid? Key => Guid;
    }
}
