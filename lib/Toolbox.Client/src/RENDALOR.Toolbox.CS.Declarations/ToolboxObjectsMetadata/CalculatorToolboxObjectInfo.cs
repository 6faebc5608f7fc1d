namespace RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata
{
    /// <summary>
    /// A calculator (of a descriptor) of the server.
    /// </summary>
    public class CalculatorToolboxObjectInfo : ToolboxObjectInfo
    {
    }
}
