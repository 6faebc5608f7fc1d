namespace RENDALOR.Toolbox.CS.Declarations.Results
{
    /// <summary>
    /// A result holding a text (an identifier of the chemical).
    /// </summary>
    public class ToolboxTextResult : ToolboxResult
    {
        public string Text { get; set; }
    }
}
