namespace RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata
{
    /// <summary>
    /// Description of a calculator (a parameter computed from the structure).
    /// </summary>
    public class CalculatorToolboxObjectInfo : ToolboxObjectInfo
    {
    }
}
