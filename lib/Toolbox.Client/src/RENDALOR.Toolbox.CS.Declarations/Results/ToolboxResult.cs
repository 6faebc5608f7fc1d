namespace RENDALOR.Toolbox.CS.Declarations.Results
{
    /// <summary>
    /// A result that a result producer holds for a chemical.
    /// </summary>
    public class ToolboxResult
    {
    }
}
